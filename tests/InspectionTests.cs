using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Welririx.AssetManagement.Building;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Xunit;

namespace Welririx.Tests
{
	[Collection("Site")]
	public class InspectionTests
	{
		private readonly Site m_Site;

		public InspectionTests(Site site)
		{
			m_Site = site;
		}

		private static string Grid(Browser browser, string grid)
		{
			return Regex.Replace(Regex.Match(browser.Html, "id=\"[^\"]*" + grid + "\">.*?</table>", RegexOptions.Singleline).Value, "<[^>]+>", " ");
		}

		private static Browser Insert(Browser browser, string grid, params string[] cells)
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			for (int i = 0; i < cells.Length; i += 2)
				values[grid + "$new$" + cells[i]] = cells[i + 1];
			return browser.Post(values, target: grid, argument: "i");
		}

		private Browser Hub(string type)
		{
			Browser browser = new Browser(m_Site).Start("Welririx.AssetManagement.Building.BLDGInspectionTypeApplet");
			Match row = Regex.Match(browser.Html, "<td>" + type + "</td>.*?gTypes&#39;,&#39;s:(\\d+)", RegexOptions.Singleline);
			return browser.Post(target: "gTypes", argument: "s:" + row.Groups[1].Value);
		}

		[Fact]
		public void InspectionTypeWithAllItsParts()
		{
			Browser browser = new Browser(m_Site).Start("Welririx.AssetManagement.Building.BLDGInspectionTypeApplet").Post(button: "btnIndexes");
			Assert.Contains("Select an inspection type first.", browser.Text);
			browser.Post(button: "btnTypes");
			Insert(browser, "gRecords", "gcCode", "", "gcDescription", "No code");
			Assert.Contains("Code is required.", browser.Text);
			Insert(browser, "gRecords", "gcCode", "ROOF", "gcDescription", "Roof survey").Post(button: "btnSave");
			browser = Hub("ROOF");
			browser.Post(button: "btnType").Post(new { ebInstructions = "Check flashing" }, "btnSave");
			Insert(browser.Post(button: "btnIndexes"), "gRecords", "gcCode", "CI", "gcDescription", "Condition index").Post(button: "btnSave");
			Insert(Insert(browser.Post(button: "btnObservations"), "gRecords", "gcObsCode", "LEAK"), "gRecords", "gcObsCode", "CRACK").Post(button: "btnSave");
			Insert(browser.Post(button: "btnComponents"), "gRecords", "gcCompType", "ROOF").Post(button: "btnSave");
			browser.Post(button: "btnObservations").Post(target: "gRecords", argument: "u:CRACK").Post(button: "btnNew").Post(new { ebDetailCode = "D2" }, "btnCreate");
			browser.Post(target: "gRecords", argument: "d:CRACK").Post(button: "btnSave");
			browser.Post(button: "btnDetails").Post(button: "btnAdd").Post(new { ebDetailCode = "D1", ebDescription = "Flashing" }, "btnCreate");
			browser.Post(button: "btnAdd").Post(button: "btnPick").Post(button: "btnSearch").Post(new { ebDetailCode = "d2" }, "btnSearch");
			browser.Post(target: "gResults", argument: "s:" + browser.Keys("gResults", "s").Single()).Post(button: "btnSave");
			browser.Post(target: "gObservations", argument: "s:" + browser.Keys("gObservations", "s").Single());
			browser.Post(button: "btnObservation").Post(new { ebDescription = "Water leak" }, "btnSave");
			Insert(Insert(browser.Post(button: "btnSeverities"), "gRecords", "gcSevCode", "HIGH"), "gRecords", "gcSevCode", "LOW").Post(button: "btnSave");

			browser = Hub("ROOF");
			Assert.Matches("LEAK +Water leak", Grid(browser, "gObservations"));
			Assert.DoesNotContain("CRACK", Grid(browser, "gObservations"));
			Assert.Contains("Check flashing", browser.Post(button: "btnType").Html);
			Assert.Contains("Condition index", Grid(browser.Post(button: "btnCancel").Post(button: "btnIndexes"), "gRecords"));
			Assert.Contains("ROOF", Grid(browser.Post(button: "btnCancel").Post(button: "btnComponents"), "gRecords"));
			Assert.Matches("D1 +Flashing.*D2", Grid(browser.Post(button: "btnCancel").Post(button: "btnDetails"), "gRecords"));
			browser.Post(button: "btnCancel").Post(target: "gObservations", argument: "s:" + browser.Keys("gObservations", "s").Single());
			Assert.Matches("HIGH.*LOW", Grid(browser.Post(button: "btnSeverities"), "gRecords"));
		}

		// a fresh database, and an applet started as the home page or a parent starts it
		private static void FreshDatabase()
		{
			Database.FilePath = Path.Combine(Path.GetTempPath(), "welririx-rules-" + Guid.NewGuid().ToString("N") + ".db");
			Database.SchemaPath = Path.Combine(Site.Root, "web", "App_Data", "schema.sql");
		}

		private static string[] Results(string applet, string codePath, params object[] args)
		{
			ChildVisualApplet started = ChildVisualApplet.Start("Welririx.AssetManagement.Building." + applet, new Hashtable(), null, null, args);
			return ((ComponentCollection)started.CompList.GetByID("SearchResults")).Cast<IBusinessComponent>().Select(c => c.GetProperty(codePath).ToString()).ToArray();
		}

		private static BLDGServiceInspectionType NewType(string code, params string[] observations)
		{
			BLDGServiceInspectionType type = new BLDGServiceInspectionType { Code = code, ProcessCollectionsRecursively = true };
			foreach (string observation in observations)
				type.Observations.Add(new BLDGServiceInspectionTypeObservation { ObservationCode = observation, ProcessCollectionsRecursively = true });
			type.Add();
			return type;
		}

		[Fact]
		public void SearchesListWhatBelongsToTheirTypeObservationOrAsset()
		{
			FreshDatabase();
			BLDGServiceInspectionType roof = NewType("ROOF", "LEAK", "CRACK"), wall = NewType("WALL", "LEAK");
			foreach (BLDGServiceInspectionTypeObservation observation in roof.Observations.Cast<BLDGServiceInspectionTypeObservation>().Concat(wall.Observations.Cast<BLDGServiceInspectionTypeObservation>()))
			{
				observation.Severities.Add(new BLDGServiceInspectionTypeObSeverity { SeverityCode = observation.ObservationCode + "-" + observation.InspectionType.Code });
				observation.Update();
			}
			roof.Components.Add(new BLDGServiceInspectionTypeComp { ComponentType = { Code = "HVAC" } });
			roof.Update();
			Building building = new Building { ID = "B-1", ProcessCollectionsRecursively = true };
			building.BLDGLinkComponents.Add(new BLDGLinkComponent { ComponentType = { Code = "ROOF" } });
			building.Add();

			Assert.Equal(new[] { "LEAK", "CRACK" }, Results("BLDGServiceObsSearchApplet", "ObservationCode", roof.InspectionType));
			Assert.Equal(new[] { "LEAK-ROOF" }, Results("BLDGServiceObsSeveritySearchApplet", "SeverityCode", roof.InspectionType, "leak"));
			Assert.Equal(new[] { "LEAK-ROOF", "CRACK-ROOF" }, Results("BLDGServiceObsSeveritySearchApplet", "SeverityCode", roof.InspectionType, ""));
			Assert.Equal(new[] { "HVAC" }, Results("BLDGCompTypeSearchApplet", "Code", building.AssetKey, roof.InspectionType));
			Assert.Equal(new[] { "ROOF" }, Results("BLDGCompTypeSearchApplet", "Code", building.AssetKey, 1));
		}
	
		// in the site's database: a type (index CI; observations LEAK with HIGH, LOW, and CRACK; component type ROOF)
		// and a building with the component ROOF
		private BLDGServiceInspectionType TypeAndBuilding(string code, string building)
		{
			Database.FilePath = m_Site.DatabasePath;
			BLDGServiceInspectionType type = NewType(code, "LEAK", "CRACK");
			BLDGServiceInspectionTypeObservation leak = type.Observations.Cast<BLDGServiceInspectionTypeObservation>().First();
			leak.Severities.Add(new BLDGServiceInspectionTypeObSeverity { SeverityCode = "HIGH" });
			leak.Severities.Add(new BLDGServiceInspectionTypeObSeverity { SeverityCode = "LOW" });
			leak.Update();
			type.Instructions = "Check flashing";
			type.Indexes.Add(new BLDGServiceInspectionTypeIndex { Code = "CI" });
			type.Components.Add(new BLDGServiceInspectionTypeComp { ComponentType = { Code = "ROOF" } });
			type.Update();
			Building asset = new Building { ID = building, ProcessCollectionsRecursively = true };
			asset.BLDGLinkComponents.Add(new BLDGLinkComponent { ComponentType = { Code = "ROOF" } });
			asset.SafetyMessages.Add(new Welririx.AssetManagement.SafetyMessage { SortOrder = 1, Message = "Asbestos" });
			asset.Add();
			return type;
		}

		private Browser OpenBuilding(string id)
		{
			Browser browser = new Browser(m_Site).Start("Welririx.AssetManagement.Building.LookupBuildingAsset").Post(new { EBBuildingID = id }, "btnSearch");
			return browser.Post(target: "gdSearch", argument: "s:" + browser.Keys("gdSearch", "s").Single());
		}

		private Browser Lookup(object criteria)
		{
			return new Browser(m_Site).Start("Welririx.AssetManagement.Building.BLDGLookupServiceInspApplet").Post(criteria, "btnSearch");
		}

		private static string Messages(Browser browser)
		{
			return string.Join("|", Regex.Matches(browser.Html, "class=\"(message|validation)\">([^<]*)").Cast<Match>().Select(m => m.Groups[2].Value));
		}

		[Fact]
		public void CreateServiceAndComponentInspections()
		{
			TypeAndBuilding("RF11", "B-811");
			Browser browser = OpenBuilding("B-811").Post(button: "btnServiceInspection");
			browser.Post(new { inspTypeEditBox = "NOPE" }, "saveButton");
			Assert.Equal("Unknown inspection type.", Messages(browser));
			browser.Post(new { inspTypeEditBox = "RF11", description = "Spring check", scheduledDateEditBox = "2026-03-01" }, "infoButton");
			Assert.Contains("Check flashing", browser.Text);
			browser.Post(button: "btnClose");
			Insert(browser, "gSampleUnits", "gridUnitNumber", "S1", "gridLength", "2");
			Insert(browser, "gSampleUnits", "gridUnitNumber", "S2");
			browser.Post(button: "btnObsSearch").Post(target: "gResults", argument: "s:LEAK");
			browser.Post(button: "btnSevSearch").Post(target: "gResults", argument: "s:HIGH");
			browser.Post(button: "btnCompSearch").Post(target: "gResults", argument: "s:ROOF");
			browser.Post(button: "button2").Post(button: "saveButton");
			Assert.Contains("View.aspx", browser.Url);
			Assert.Matches("CI +", Grid(browser, "gIndexes"));
			Assert.Matches("LEAK +HIGH +ROOF", Grid(browser, "gObservations"));
			Assert.Matches("S1 +2 .*S2", Grid(browser, "gSampleUnits"));

			browser = OpenBuilding("B-811").Post(button: "btnComponentInspection").Post(new { inspTypeEditBox = "RF11", ebInspComponent = "HVAC" }, "saveButton");
			Assert.Equal("Not a component of this building.", Messages(browser));
			browser.Post(button: "btnInspComponent").Post(target: "gResults", argument: "s:ROOF").Post(button: "saveButton");
			Assert.Matches("Component</span>ROOF", browser.Html);
		}

		private string Inspection(string code, string building, string scheduled)
		{
			BLDGServiceInspectionType type = TypeAndBuilding(code, building);
			BLDGServiceInspection inspection = new BLDGServiceInspection { ScheduleDate = DateTime.Parse(scheduled), ProcessCollectionsRecursively = true };
			inspection.InspectionType.InspectionType = type.InspectionType;
			inspection.Asset.AssetKey = (int)(long)Database.Query("SELECT asset_key FROM asset WHERE unit_id = @p0", building).Rows[0][0];
			inspection.IndexHistories.Add(new BLDGIndexHistory { Index = { IndexKey = type.Indexes.Cast<BLDGServiceInspectionTypeIndex>().Single().IndexKey } });
			inspection.Add();
			return inspection.InspectionNumber.ToString();
		}

		[Fact]
		public void LookUpOpenAndDeleteInspections()
		{
			string number = Inspection("RF12", "B-812", "2026-03-01");
			Assert.Equal(new[] { number }, Lookup(new { inspTypeEditBox = "rf12" }).Keys("gLookupInsp", "s"));
			Assert.Equal(new[] { number }, Lookup(new { ebAssetID = "B-812", srSchedDateFrom = "2026-02-01", srSchedDateTo = "2026-03-31" }).Keys("gLookupInsp", "s"));
			Browser browser = Lookup(new { ebAssetID = "B-812", srSchedDateFrom = "2026-04-01" });
			Assert.Empty(browser.Keys("gLookupInsp", "s"));
			Assert.Equal("Not a valid date", Messages(browser.Post(new { srSchedDateFrom = "someday" }, "btnSearch")));

			browser = Lookup(new { ebInspNum = number });
			browser.Post(target: "gLookupInsp", argument: "s:" + number);
			Assert.Contains("Inspection Type</span>RF12", browser.Html);
			Assert.Contains("Building</span>B-812", browser.Html);
			browser = Lookup(new { ebInspNum = number }).Post(target: "gLookupInsp", argument: "d:" + number);
			Assert.Empty(browser.Keys("gLookupInsp", "s"));
			Assert.Empty(Lookup(new { inspTypeEditBox = "RF12" }).Keys("gLookupInsp", "s"));
		}

		[Fact]
		public void UpdateInspectionAndItsTabs()
		{
			string number = Inspection("RF13", "B-813", "2026-05-01");
			Browser browser = Lookup(new { ebInspNum = number }).Post(target: "gLookupInsp", argument: "s:" + number);
			browser.Post(new Dictionary<string, string> { { "gIndexes$cell$0$gcIndexValue", "72" } }, target: "tpInspViewer", argument: "tpUsage");
			Insert(browser, "gUsage", "gcResource", "Ladder", "gcQuantity", "2");
			browser.Post(button: "btnAddObservation").Post(new { ebObservation = "CRACK" }, "btnSave");
			browser.Post(button: "btnSave");
			Assert.Contains("Asbestos", Grid(browser.Post(target: "tpInspViewer", argument: "tpSafety"), "gSafetyMessages"));
			foreach (string tab in new[] { "tpAttach", "tpComments", "tpSchedules" })
				Assert.DoesNotContain("Error:", browser.Post(target: "tpInspViewer", argument: tab).Text);
			Assert.Equal("2026-05-01", browser.Value("scheduledDateEditBox"));
			Assert.Contains("Check flashing", browser.Post(button: "infoButton").Text);

			browser = Lookup(new { ebInspNum = number }).Post(target: "gLookupInsp", argument: "s:" + number);
			Assert.Equal("72", browser.Value("gIndexes$cell$0$gcIndexValue"));
			Assert.Contains("CRACK", Grid(browser, "gObservations"));
			Assert.Matches("Ladder +2", Grid(browser.Post(target: "tpInspViewer", argument: "tpUsage"), "gUsage"));
		}

		[Fact]
		public void ObservationsOfAnotherTypeOrObservationAreRefused()
		{
			FreshDatabase();
			BLDGServiceInspectionType type = NewType("ROOF", "LEAK");
			BLDGServiceInspection inspection = new BLDGServiceInspection();
			inspection.InspectionType.InspectionType = type.InspectionType;
			inspection.Add();
			ChildVisualApplet applet = ChildVisualApplet.Start("Welririx.AssetManagement.Building.BLDGCreateServiceInspObsApplet", new Hashtable(), null, null, new object[] { inspection.InspectionNumber });
			applet.SetControlValue("ebObservation", "CRACK");
			applet.Invoke("OnSaveObservation", new object[0]);
			Assert.Equal("Not an observation of this inspection type.", applet.ValidationMessages["ebObservation"]);
			applet.SetControlValue("ebObservation", "LEAK");
			applet.SetControlValue("ebSeverity", "HIGH");
			applet.Invoke("OnSaveObservation", new object[0]);
			Assert.Equal("Not a severity of this observation.", applet.ValidationMessages["ebSeverity"]);
			Assert.Equal(0, Database.Query("SELECT * FROM bldg_insp_obs").Rows.Count);
		}
	}
}
