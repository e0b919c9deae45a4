using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Search;

namespace Welririx.Property
{
	/// <summary>
	/// Lists and searches the addresses (by prefix of the criteria), or takes a new one; closes with the chosen address
	/// (the grid state, its key the address key) or the new address's key.
	/// </summary>
	public class AddressPopupApplet : SearchApplet
	{
		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			CompList.Add("Welririx.Property.Address", "Address");
			CompList.Add("Welririx.Property.Address", "NewAddress");
			return result;
		}

		public override Result InitView(object filter)
		{
			Result result = PerformSearch();
			result += OpenModalWindow(PagePath + "/Property/AddressPopup.ascx", Width, Height, "Addresses");
			return result;
		}

		public Result PerformSearch()
		{
			ComponentCollection results = ComponentCollection.Like((Component)CompList.GetByID("Address"));
			Result result = results.Load();
			CompList.Add(results, "SearchResults");
			UpdateGridStates();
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
