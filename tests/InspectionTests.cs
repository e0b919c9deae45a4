/*
 * Covers building inspection types and inspections both through the Browser against the shared
 * Site and by calling business objects and applets directly. The type hub
 * (BLDGInspectionTypeApplet) is driven by button posts that switch between its record grids, plus
 * grid postbacks like those of the building facts. TypeAndBuilding and Inspection write a type, a
 * building and an inspection straight into the site's database, and the browser facts then look
 * them up and edit them. Facts that call FreshDatabase work only on business objects and on
 * applets started with their own session Hashtable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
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

		/// <summary>
		/// Cells come in name/value pairs, each posted as grid$new$name: ("gcCode", "ROOF",
		/// "gcDescription", "Roof survey") on gRecords posts gRecords$new$gcCode=ROOF and
		/// gRecords$new$gcDescription=Roof survey. An odd count makes cells[i + 1] run past the
		/// end.
		/// </summary>
		private static Browser Insert(Browser browser, string grid, params string[] cells)
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			for (int i = 0; i < cells.Length; i += 2)
				values[grid + "$new$" + cells[i]] = cells[i + 1];
			return browser.Post(values, target: grid, argument: "i");
		}

		private Browser Hub(string type, Browser browser = null)
		{
			// Uses the given browser if there is one, otherwise starts the hub.
			browser = browser ?? new Browser(m_Site).Start("Welririx.AssetManagement.Building.BLDGInspectionTypeApplet");
			// Finds the cell holding the type code, then the nearest following "s:" postback of
			// gTypes, across lines because of Singleline; its digits are the type's key. With no
			// match the group is empty and the post carries just "s:".
			Match row = Regex.Match(browser.Html, "<td>" + type + "</td>.*?gTypes&#39;,&#39;s:(\\d+)", RegexOptions.Singleline);
			return browser.Post(target: "gTypes", argument: "s:" + row.Groups[1].Value);
		}

		[Fact]
		public void InspectionTypeWithAllItsParts()
		{
			// Asking for indexes before a type is chosen shows a message instead.
			Browser browser = new Browser(m_Site).Start("Welririx.AssetManagement.Building.BLDGInspectionTypeApplet").Post(button: "btnIndexes");
			Assert.Contains("Select an inspection type first.", browser.Text);
			// btnTypes shows the type list in gRecords; an empty code is refused.
			browser.Post(button: "btnTypes");
			Insert(browser, "gRecords", "gcCode", "", "gcDescription", "No code");
			Assert.Contains("Code is required.", browser.Text);
			// Two types are inserted in one chain and saved together.
			Insert(Insert(browser, "gRecords", "gcCode", "ROOF", "gcDescription", "Roof survey"), "gRecords", "gcCode", "WALL").Post(button: "btnSave");
			// Hub selects ROOF by the key found in the page, and the record screens that follow
			// act on it.
			browser = Hub("ROOF");
			browser.Post(button: "btnType").Post(new { ebInstructions = "Check flashing" }, "btnSave");
			Insert(browser.Post(button: "btnIndexes"), "gRecords", "gcCode", "CI", "gcDescription", "Condition index").Post(button: "btnSave");
			Insert(Insert(browser.Post(button: "btnObservations"), "gRecords", "gcObsCode", "LEAK"), "gRecords", "gcObsCode", "CRACK").Post(button: "btnSave");
			Insert(browser.Post(button: "btnComponents"), "gRecords", "gcCompType", "ROOF").Post(button: "btnSave");
			// Opens CRACK's row, starts a new detail and creates D2.
			browser.Post(button: "btnObservations").Post(target: "gRecords", argument: "u:CRACK").Post(button: "btnNew").Post(new { ebDetailCode = "D2" }, "btnCreate");
			// d:1 deletes the second observation row, CRACK, which leaves LEAK.
			browser.Post(target: "gRecords", argument: "d:1").Post(button: "btnSave");
			browser.Post(button: "btnDetails").Post(button: "btnAdd").Post(new { ebDetailCode = "D1", ebDescription = "Flashing" }, "btnCreate");
			// btnPick searches existing details; the lower-case "d2" finds D2.
			browser.Post(button: "btnAdd").Post(button: "btnPick").Post(button: "btnSearch").Post(new { ebDetailCode = "d2" }, "btnSearch");
			browser.Post(target: "gResults", argument: "s:" + browser.Keys("gResults", "s").Single()).Post(button: "btnSave");
			// LEAK is now the only observation, so its key is taken with Single.
			browser.Post(target: "gObservations", argument: "s:" + browser.Keys("gObservations", "s").Single());
			browser.Post(button: "btnObservation").Post(new { ebDescription = "Water leak" }, "btnSave");
			// Severities belong to the observation just selected.
			Insert(Insert(browser.Post(button: "btnSeverities"), "gRecords", "gcSevCode", "HIGH"), "gRecords", "gcSevCode", "LOW").Post(button: "btnSave");

			// A fresh hub reads back all that was saved.
			browser = Hub("ROOF");
			Assert.Matches("LEAK +Water leak", browser.Grid("gObservations"));
			Assert.DoesNotContain("CRACK", browser.Grid("gObservations"));
			Assert.Contains("Check flashing", browser.Post(button: "btnType").Html);
			Assert.Contains("Condition index", browser.Post(button: "btnCancel").Post(button: "btnIndexes").Grid("gRecords"));
			Assert.Contains("ROOF", browser.Post(button: "btnCancel").Post(button: "btnComponents").Grid("gRecords"));
			Assert.Matches("D1 +Flashing.*D2", browser.Post(button: "btnCancel").Post(button: "btnDetails").Grid("gRecords"));
			browser.Post(button: "btnCancel").Post(target: "gObservations", argument: "s:" + browser.Keys("gObservations", "s").Single());
			Assert.Matches("HIGH.*LOW", browser.Post(button: "btnSeverities").Grid("gRecords"));
			// Switching to WALL must not keep LEAK as the selected observation.
			Assert.DoesNotContain("Selected observation</span>LEAK", Hub("WALL", browser.Post(button: "btnCancel")).Html);
		}

		// an applet started as the home page or a parent starts it
		private static string[] Results(string applet, string codePath, params object[] args)
		{
			// Each call uses a new session Hashtable, so the applets started here share no
			// session.
			ChildVisualApplet started = ChildVisualApplet.Start("Welririx.AssetManagement.Building." + applet, new Hashtable(), null, null, args);
			// Reads the SearchResults collection and turns the property at codePath of each result
			// into a string.
			return ((ComponentCollection)started.CompList.GetByID("SearchResults")).Cast<IBusinessComponent>().Select(c => c.GetProperty(codePath).ToString()).ToArray();
		}

		private static BLDGServiceInspectionType NewType(string code, params string[] observations)
		{
			// ProcessCollectionsRecursively on the type and on each observation lets one Add also
			// store the observations.
			BLDGServiceInspectionType type = new BLDGServiceInspectionType { Code = code, ProcessCollectionsRecursively = true };
			foreach (string observation in observations)
				type.Observations.Add(new BLDGServiceInspectionTypeObservation { ObservationCode = observation, ProcessCollectionsRecursively = true });
			type.Add();
			return type;
		}

		[Fact]
		public void SeveritySearchWithoutAnObservationListsOnlyItsType()
		{
			// FreshDatabase gives this fact an empty database, so the two types below are the only
			// ones there.
			Site.FreshDatabase();
			BLDGServiceInspectionType roof = NewType("ROOF", "LEAK", "CRACK"), wall = NewType("WALL", "LEAK");
			foreach (BLDGServiceInspectionTypeObservation observation in roof.Observations.Cast<BLDGServiceInspectionTypeObservation>().Concat(wall.Observations.Cast<BLDGServiceInspectionTypeObservation>()))
			{
				// Severity codes combine observation and type, such as LEAK-ROOF, so each result
				// names where it came from; Update stores the added severity.
				observation.Severities.Add(new BLDGServiceInspectionTypeObSeverity { SeverityCode = observation.ObservationCode + "-" + observation.InspectionType.Code });
				observation.Update();
			}
			// Passing the type key and an empty observation lists ROOF's severities only, in
			// observation order.
			Assert.Equal(new[] { "LEAK-ROOF", "CRACK-ROOF" }, Results("BLDGServiceObsSeveritySearchApplet", "SeverityCode", roof.InspectionType, ""));
		}
	
		// in the site's database: a type (index CI; observations LEAK with HIGH, LOW, and CRACK; component type ROOF)
		// and a building with the component ROOF
		private BLDGServiceInspectionType TypeAndBuilding(string code, string building)
		{
			// The data must land in the site's database for the browser facts to see it.
			Database.FilePath = m_Site.DatabasePath;
			BLDGServiceInspectionType type = NewType(code, "LEAK", "CRACK");
			// First is LEAK, the observation added first.
			BLDGServiceInspectionTypeObservation leak = type.Observations.Cast<BLDGServiceInspectionTypeObservation>().First();
			leak.Severities.Add(new BLDGServiceInspectionTypeObSeverity { SeverityCode = "HIGH" });
			leak.Severities.Add(new BLDGServiceInspectionTypeObSeverity { SeverityCode = "LOW" });
			leak.Update();
			type.Instructions = "Check flashing";
			type.Indexes.Add(new BLDGServiceInspectionTypeIndex { Code = "CI" });
			// The object initializer sets Code on the existing ComponentType rather than assigning
			// a new one.
			type.Components.Add(new BLDGServiceInspectionTypeComp { ComponentType = { Code = "ROOF" } });
			type.Update();
			Building asset = new Building { ID = building, ProcessCollectionsRecursively = true };
			// The building gets a ROOF component and a safety message, both stored by the same
			// Add.
			asset.BLDGLinkComponents.Add(new BLDGLinkComponent { ComponentType = { Code = "ROOF" } });
			asset.SafetyMessages.Add(new Welririx.AssetManagement.SafetyMessage { SortOrder = 1, Message = "Asbestos" });
			asset.Add();
			return type;
		}

		private Browser Lookup(object criteria)
		{
			return new Browser(m_Site).Start("Welririx.AssetManagement.Building.BLDGLookupServiceInspApplet").Post(criteria, "btnSearch");
		}

		[Fact]
		public void CreateServiceAndComponentInspections()
		{
			TypeAndBuilding("RF11", "B-811");
			// Opens the service inspection form from the building's view.
			Browser browser = m_Site.Reopen("B-811").Post(button: "btnServiceInspection");
			// An unknown type code is refused on save.
			browser.Post(new { inspTypeEditBox = "NOPE" }, "saveButton");
			Assert.Equal("Unknown inspection type.", browser.Messages());
			// infoButton shows the chosen type's instructions.
			browser.Post(new { inspTypeEditBox = "RF11", description = "Spring check", scheduledDateEditBox = "2026-03-01" }, "infoButton");
			Assert.Contains("Check flashing", browser.Text);
			browser.Post(button: "btnClose");
			// Two sample units are inserted, the second without a length.
			Insert(browser, "gSampleUnits", "gridUnitNumber", "S1", "gridLength", "2");
			Insert(browser, "gSampleUnits", "gridUnitNumber", "S2");
			// Observation, severity and component are each picked from a search popup by code.
			browser.Post(button: "btnObsSearch").Post(target: "gResults", argument: "s:LEAK");
			browser.Post(button: "btnSevSearch").Post(target: "gResults", argument: "s:HIGH");
			browser.Post(button: "btnCompSearch").Post(target: "gResults", argument: "s:ROOF");
			// button2, then saveButton, store the inspection and open its view.
			browser.Post(button: "button2").Post(button: "saveButton");
			Assert.Contains("View.aspx", browser.Url);
			// The type's CI index appears on the new inspection.
			Assert.Matches("CI +", browser.Grid("gIndexes"));
			Assert.Matches("LEAK +HIGH +ROOF", browser.Grid("gObservations"));
			Assert.Matches("S1 +2 .*S2", browser.Grid("gSampleUnits"));

			// HVAC is not a component of B-811, so the save is refused.
			browser = m_Site.Reopen("B-811").Post(button: "btnComponentInspection").Post(new { inspTypeEditBox = "RF11", ebInspComponent = "HVAC" }, "saveButton");
			Assert.Equal("Not a component of this building.", browser.Messages());
			// Picking ROOF from the popup satisfies the check.
			browser.Post(button: "btnInspComponent").Post(target: "gResults", argument: "s:ROOF").Post(button: "saveButton");
			Assert.Matches("Component</span>ROOF", browser.Html);
		}

		private string Inspection(string code, string building, string scheduled)
		{
			BLDGServiceInspectionType type = TypeAndBuilding(code, building);
			// Created directly, with the building's asset key narrowed from long to int and the
			// type's CI index recorded in its history.
			BLDGServiceInspection inspection = new BLDGServiceInspection { ScheduleDate = DateTime.Parse(scheduled), ProcessCollectionsRecursively = true };
			inspection.InspectionType.InspectionType = type.InspectionType;
			inspection.Asset.AssetKey = (int)(long)Database.Query("SELECT asset_key FROM asset WHERE unit_id = @p0", building).Rows[0][0];
			inspection.IndexHistories.Add(new BLDGIndexHistory { Index = { IndexKey = type.Indexes.Cast<BLDGServiceInspectionTypeIndex>().Single().IndexKey } });
			inspection.Add();
			// The inspection number is returned as text to compare with the lookup grid's keys.
			return inspection.InspectionNumber.ToString();
		}

		[Fact]
		public void LookUpOpenAndDeleteInspections()
		{
			string number = Inspection("RF12", "B-812", "2026-03-01");
			// The type search ignores case.
			Assert.Equal(new[] { number }, Lookup(new { inspTypeEditBox = "rf12" }).Keys("gLookupInsp", "s"));
			Assert.Equal(new[] { number }, Lookup(new { ebAssetID = "B-812", srSchedDateFrom = "2026-02-01", srSchedDateTo = "2026-03-31" }).Keys("gLookupInsp", "s"));
			// A from-date after the scheduled date leaves no rows.
			Browser browser = Lookup(new { ebAssetID = "B-812", srSchedDateFrom = "2026-04-01" });
			Assert.Empty(browser.Keys("gLookupInsp", "s"));
			// A date that cannot be parsed is refused with a message.
			Assert.Equal("Not a valid date", browser.Post(new { srSchedDateFrom = "someday" }, "btnSearch").Messages());
			// This inspection was created without a completion date, so a completion-date bound
			// excludes it.
			Assert.Empty(Lookup(new { ebAssetID = "B-812", srCompDateTo = "2026-12-31" }).Keys("gLookupInsp", "s"));

			browser = Lookup(new { ebInspNum = number });
			browser.Post(target: "gLookupInsp", argument: "s:" + number);
			// Selecting the row opens its view, which shows type and building.
			Assert.Contains("Inspection Type</span>RF12", browser.Html);
			Assert.Contains("Building</span>B-812", browser.Html);
			// d:0 deletes the only row; the type lookup after it confirms the inspection is gone.
			browser = Lookup(new { ebInspNum = number }).Post(target: "gLookupInsp", argument: "d:0");
			Assert.Empty(browser.Keys("gLookupInsp", "s"));
			Assert.Empty(Lookup(new { inspTypeEditBox = "RF12" }).Keys("gLookupInsp", "s"));
		}

		[Fact]
		public void UpdateInspectionAndItsTabs()
		{
			string number = Inspection("RF13", "B-813", "2026-05-01");
			Browser browser = Lookup(new { ebInspNum = number }).Post(target: "gLookupInsp", argument: "s:" + number);
			// The index value is posted together with the tab switch, so it is kept across tabs.
			browser.Post(new Dictionary<string, string> { { "gIndexes$cell$0$gcIndexValue", "72" } }, target: "tpInspViewer", argument: "tpUsage");
			// Three usage rows are inserted; only the first has a quantity.
			Insert(Insert(Insert(browser, "gUsage", "gcResource", "Ladder", "gcQuantity", "2"), "gUsage", "gcResource", "Scaffold"), "gUsage", "gcResource", "Tarp");
			// d:2 removes Tarp before saving.
			browser.Post(target: "gUsage", argument: "d:2");
			browser.Post(button: "btnAddObservation").Post(new { ebObservation = "CRACK" }, "btnSave");
			// One btnSave stores the index value, the usage rows and the observation.
			browser.Post(button: "btnSave");
			Assert.Contains("Asbestos", browser.Post(target: "tpInspViewer", argument: "tpSafety").Grid("gSafetyMessages"));
			// Each of the other tabs must render without an error.
			foreach (string tab in new[] { "tpAttach", "tpComments", "tpSchedules" })
				Assert.DoesNotContain("Error:", browser.Post(target: "tpInspViewer", argument: tab).Text);
			Assert.Equal("2026-05-01", browser.Value("scheduledDateEditBox"));
			Assert.Contains("Check flashing", browser.Post(button: "infoButton").Text);

			browser = Lookup(new { ebInspNum = number }).Post(target: "gLookupInsp", argument: "s:" + number);
			Assert.Equal("72", browser.Value("gIndexes$cell$0$gcIndexValue"));
			Assert.Contains("CRACK", browser.Grid("gObservations"));
			// Ladder keeps 2, Scaffold shows 0 for its missing quantity and Tarp is gone; the grid
			// ends with its Insert row.
			Assert.Matches("Ladder +2 +Delete +Scaffold +0 +Delete +Insert", browser.Post(target: "tpInspViewer", argument: "tpUsage").Grid("gUsage"));
		}

		[Fact]
		public void ObservationsOfAnotherTypeOrObservationAreRefused()
		{
			Site.FreshDatabase();
			BLDGServiceInspectionType type = NewType("ROOF", "LEAK");
			// An inspection with only a type, made for the observation applet below.
			BLDGServiceInspection inspection = new BLDGServiceInspection();
			inspection.InspectionType.InspectionType = type.InspectionType;
			inspection.Add();
			// The applet is started with the inspection number and its own session.
			ChildVisualApplet applet = ChildVisualApplet.Start("Welririx.AssetManagement.Building.BLDGCreateServiceInspObsApplet", new Hashtable(), null, null, new object[] { inspection.InspectionNumber });
			applet.SetControlValue("ebObservation", "CRACK");
			applet.Invoke("OnSaveObservation", new object[0]);
			// CRACK is not an observation of ROOF, so the message is bound to the ebObservation
			// control.
			Assert.Equal("Not an observation of this inspection type.", applet.ValidationMessages["ebObservation"]);
			applet.SetControlValue("ebObservation", "LEAK");
			applet.SetControlValue("ebSeverity", "HIGH");
			applet.Invoke("OnSaveObservation", new object[0]);
			// HIGH was never added as a severity of LEAK.
			Assert.Equal("Not a severity of this observation.", applet.ValidationMessages["ebSeverity"]);
			// Neither refused save wrote an observation.
			Assert.Equal(0, Database.Query("SELECT * FROM bldg_insp_obs").Rows.Count);
		}
	}
}
