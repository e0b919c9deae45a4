using System;
using Welririx.Core;
using Welririx.Search;

namespace Welririx.Property
{
	/// <summary>
	/// Lists and searches the addresses (by prefix of the criteria), or takes a new one; closes with the chosen address
	/// (the grid state, its key the address key) or the new address's key.
	/// </summary>
	public class AddressPopupApplet : SearchApplet
	{
		protected override string m_MONIKER
		{
			get { return "Welririx.Property.Address"; }
		}

		protected override string m_BIND
		{
			get { return "Address"; }
		}

		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			CompList.Add("Welririx.Property.Address", "NewAddress");
			return result;
		}

		public override Result InitView(object filter)
		{
			Result result = PerformSearch();
			result += OpenModalWindow(PagePath + "/Property/AddressPopup.ascx", Width, Height, "Addresses");
			return result;
		}

		public Result OnAddAddress()
		{
			Result result = Result.Success;
			if (ValidatePageControls())
			{
				Address address = (Address)CompList.GetByID("NewAddress");
				result = address.Add();
				if (result.IsSuccess)
					result = CloseModalView(address.AddressKey);
			}
			return result;
		}
	}
}
