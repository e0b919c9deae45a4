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
	}
}
