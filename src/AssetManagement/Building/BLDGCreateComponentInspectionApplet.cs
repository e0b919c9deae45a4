using System;
using Welririx.Core;

namespace Welririx.AssetManagement.Building
{
	/// <summary>
	/// The service inspection of one of the building's components, whose type the inspection records.
	/// </summary>
	public class BLDGCreateComponentInspectionApplet : BLDGCreateServiceInspApplet
	{
		protected override bool ValidateInspection()
		{
			bool valid = false;
			string code = Converter.CastToString(Inspection.GetProperty("ComponentType.Code"));
			foreach (IBLDGLinkComponent link in ((Asset)Inspection.GetProperty("Asset")).BLDGLinkComponents)
				valid = valid || link.ComponentType.Code == code;
			if (!valid)
				SetValidationMessage("ebInspComponent", "Not a component of this building.");
			return valid;
		}
	}
}
