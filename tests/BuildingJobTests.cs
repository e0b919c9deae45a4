using System;
using Welririx.Core.Data;
using Xunit;

namespace Welririx.Tests
{
	[CollectionDefinition("Site")]
	public class SiteCollection : ICollectionFixture<Site>
	{
	}

	[Collection("Site")]
	public class BuildingJobTests
	{
		private readonly Site m_Site;

		public BuildingJobTests(Site site)
		{
			m_Site = site;
		}

		// home → Create Building → Next → Finish → status page → InfoViewer
		private Browser CreateBuilding(string id, string description, string area = "")
		{
			Browser browser = new Browser(m_Site).Start("Welririx.AssetManagement.Building.BuildingAssetApplet");
			browser.Post(new { EBUnitID = id, EBAssetDescription = description, EBArea = area }, "btnNext");
			Assert.Contains("BuildingAssetAdd.aspx", browser.Url);
			return browser.Post(button: "btnFinish");
		}

		private object Stored(string column, string id)
		{
			Database.FilePath = m_Site.DatabasePath;
			return Database.Query("SELECT " + column + " FROM asset WHERE unit_id = @p0", id).Rows[0][0];
		}

		[Fact]
		public void CreateBuildingAndOpenIt()
		{
			Browser browser = CreateBuilding("B-100", "Main hall", "North");
			Assert.Contains("The asset was added successfully.", browser.Text);
			Assert.Contains("B-100", browser.Text);
			browser.Post(button: "btnOpen");
			Assert.Contains("BuildingAssetInfoViewer.aspx", browser.Url);
			Assert.Equal("B-100", browser.Value("EBUnitID"));
			Assert.Equal("Main hall", browser.Value("EBAssetDescription"));
			Assert.Equal("North", browser.Value("EBArea"));

			browser.Start("Welririx.AssetManagement.Building.BuildingAssetApplet").Post(new { EBUnitID = "B-100" }, "btnNext");
			Assert.Contains("CreateBuildingAsset.aspx", browser.Url);
			Assert.Contains("This ID exists already", browser.Text);
		}

		[Fact]
		public void UpdateBuildingGeneralFields()
		{
			CreateBuilding("B-110", "Other");
			Browser browser = CreateBuilding("B-111", "Store").Post(button: "btnOpen");
			browser.Post(new { EBAssetDescription = "Store west", EBArea = "South" }, "btnSave");
			Assert.Equal("Store west", browser.Value("EBAssetDescription"));
			Assert.Equal("Store west", Stored("description", "B-111"));
			Assert.Equal("South", Stored("area", "B-111"));

			browser.Post(new { EBUnitID = "B-110", EBAssetDescription = "Renamed" }, "btnSave");
			Assert.Contains("This ID exists already", browser.Text);
			Assert.Equal("Store west", Stored("description", "B-111"));
		}
	}
}
