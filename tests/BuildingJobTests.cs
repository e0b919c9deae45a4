/*
 * Drives the building screens end to end through a Browser posted against the shared Site. Each
 * fact starts an applet by moniker, then posts field values, buttons or grid postbacks. A grid
 * postback is a target plus an argument such as "a", "i", "u:key", "s:key" or "d:row". Each fact
 * then checks the page or reads the stored row. The helpers chain these posts: CreateBuilding
 * walks the add wizard, OpenBuilding goes on to the info viewer, Tab switches tabs and fails on
 * any rendered error, and AddFloor and AddRoom fill the grid forms. Each helper returns the same
 * Browser, so calls compose, and Stored reads the site's database directly to confirm what a save
 * wrote.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Welririx.Core.Data;
using System.Linq;
using Xunit;

namespace Welririx.Tests
{
	/// <summary>
	/// xUnit makes one Site for every class marked [Collection("Site")], shares it among them, and
	/// runs those classes one after another rather than in parallel.
	/// </summary>
	[CollectionDefinition("Site")]
	public class SiteCollection : ICollectionFixture<Site>
	{
	}

	/// <summary>
	/// Joins the shared Site collection, so the site and its data live across all facts here; each
	/// fact uses its own unit IDs so that one fact's rows do not trip another's duplicate checks.
	/// </summary>
	[Collection("Site")]
	public class BuildingJobTests
	{
		/// <summary>
		/// The fixture handed in by xUnit; Start, Reopen and DatabasePath all come from it.
		/// </summary>
		private readonly Site m_Site;

		public BuildingJobTests(Site site)
		{
			m_Site = site;
		}

		// home → Create Building → Next → Finish → status page → InfoViewer
		private Browser CreateBuilding(string id, string description, string area = "")
		{
			// Starts the add wizard and posts its first page; the URL check after it fails fast if
			// validation kept the browser on the first page.
			Browser browser = new Browser(m_Site).Start("Welririx.AssetManagement.Building.BuildingAssetApplet");
			browser.Post(new { EBUnitID = id, EBAssetDescription = description, EBArea = area }, "btnNext");
			Assert.Contains("BuildingAssetAdd.aspx", browser.Url);
			// Finish ends on the status page, where the caller may press btnOpen.
			return browser.Post(button: "btnFinish");
		}

		private Browser OpenBuilding(string id, string description = "")
		{
			// Goes through the status page's Open button so the browser lands in
			// BuildingAssetInfoViewer.aspx for the new building.
			return CreateBuilding(id, description).Post(button: "btnOpen");
		}

		private Browser Tab(Browser browser, string tab)
		{
			// A tab switch is a postback to the TPViewer tab pane with the tab name as argument;
			// the check after it makes every tab visit a rendering check as well.
			browser.Post(target: "TPViewer", argument: tab);
			Assert.DoesNotContain("Error:", browser.Text);
			return browser;
		}

		private object Stored(string column, string id)
		{
			// Database.FilePath is a static setting, so it is pointed at the site's file before
			// each query; otherwise the query would go to whatever path was set last.
			Database.FilePath = m_Site.DatabasePath;
			// Returns the first column of the first matching row; numbers come back as long, as
			// the (int)(long) casts and the 1L comparisons elsewhere show.
			return Database.Query("SELECT " + column + " FROM asset WHERE unit_id = @p0", id).Rows[0][0];
		}

		[Fact]
		public void CreateBuildingAndOpenIt()
		{
			// The area is given here so that all three fields of the first page can be checked
			// after opening.
			Browser browser = CreateBuilding("B-100", "Main hall", "North");
			Assert.Contains("The asset was added successfully.", browser.Text);
			Assert.Contains("B-100", browser.Text);
			browser.Post(button: "btnOpen");
			Assert.Contains("BuildingAssetInfoViewer.aspx", browser.Url);
			// Value reads a field's current value, so these three checks prove the wizard stored
			// what was posted.
			Assert.Equal("B-100", browser.Value("EBUnitID"));
			Assert.Equal("Main hall", browser.Value("EBAssetDescription"));
			Assert.Equal("North", browser.Value("EBArea"));

			// Starting the wizard again with the same ID must be refused on the first page, which
			// is why the URL is still CreateBuildingAsset.aspx.
			browser.Start("Welririx.AssetManagement.Building.BuildingAssetApplet").Post(new { EBUnitID = "B-100" }, "btnNext");
			Assert.Contains("CreateBuildingAsset.aspx", browser.Url);
			Assert.Contains("This ID exists already", browser.Text);
		}

		[Fact]
		public void UpdateBuildingGeneralFields()
		{
			// B-110 exists only so that renaming B-111 to it below hits the duplicate-ID check.
			CreateBuilding("B-110", "Other");
			Browser browser = CreateBuilding("B-111", "Store").Post(button: "btnOpen");
			browser.Post(new { EBAssetDescription = "Store west", EBArea = "South" }, "btnSave");
			Assert.Equal("Store west", browser.Value("EBAssetDescription"));
			// Checks the row itself, not just the redisplayed form.
			Assert.Equal("Store west", Stored("description", "B-111"));
			Assert.Equal("South", Stored("area", "B-111"));

			// A save that changes the ID to another building's is refused, and the check after the
			// message shows the whole save was dropped, including the new description.
			browser.Post(new { EBUnitID = "B-110", EBAssetDescription = "Renamed" }, "btnSave");
			Assert.Contains("This ID exists already", browser.Text);
			Assert.Equal("Store west", Stored("description", "B-111"));
			// Reopen gives a fresh browser on the saved building, so the coordinate written here
			// is read back from storage on the next line, not from the posted form.
			Tab(m_Site.Reopen("B-111"), "tpLocation").Post(new { EBXCoordinate = "512345.67" }, "btnSave");
			Assert.Equal("512345.67", Tab(m_Site.Reopen("B-111"), "tpLocation").Value("EBXCoordinate"));
		}
	
		[Fact]
		public void LookUpBuildings()
		{
			CreateBuilding("B-200", "Depot", "Zeta");
			Browser browser = new Browser(m_Site).Start("Welririx.AssetManagement.Building.LookupBuildingAsset");
			// Search matches IDs partially and without regard to case: "b-2" finds B-200.
			browser.Post(new { EBBuildingID = "b-2" }, "btnSearch");
			// A search switches the tab pane to its List tab; the check is on raw HTML, so the
			// apostrophes appear as &#39; and the control ID carries its _ctl0$ prefix.
			Assert.Contains("tab current\" href=\"javascript:__doPostBack(&#39;_ctl0$gdSearchTabPane&#39;,&#39;List&#39;)", browser.Html);
			Assert.Contains("Depot", browser.Text);
			// Each new search first returns to the Search tab; the empty ID clears the previous
			// criterion so only the area "zet" applies.
			browser.Post(target: "gdSearchTabPane", argument: "Search").Post(new { EBBuildingID = "", EBArea = "zet" }, "btnSearch");
			// Keys collects the keys of the grid's "s" postbacks, one per selectable row; only
			// B-200 was given an area matching "zet".
			Assert.Single(browser.Keys("gdSearch", "s"));
			browser.Post(target: "gdSearchTabPane", argument: "Search").Post(new { EBArea = "ZZZ" }, "btnSearch");
			// A search with no match shows a message and renders no selectable rows.
			Assert.Contains("No records found.", browser.Text);
			Assert.Empty(browser.Keys("gdSearch", "s"));

			browser.Post(target: "gdSearchTabPane", argument: "Search").Post(new { EBArea = "Zeta" }, "btnSearch");
			// Selecting a row is a postback of "s:" plus that row's key, which opens the viewer
			// for it.
			browser.Post(target: "gdSearch", argument: "s:" + browser.Keys("gdSearch", "s")[0]);
			Assert.Contains("BuildingAssetInfoViewer.aspx", browser.Url);
			Assert.Equal("B-200", browser.Value("EBUnitID"));
		}

		[Fact]
		public void InfoViewerTabsKeepWhatIsSaved()
		{
			Browser browser = OpenBuilding("B-210", "Tabs");
			// Every tab is visited once; Tab fails if any of them renders an error.
			foreach (string tab in new[] { "tpRoom", "tpAssocAsset", "tpAddresses", "tpComponents", "tpFloor", "tpLocation" })
				Tab(browser, tab);
			// Grid inserts post the new row's cells as grid$new$column fields with the argument
			// "i"; here a safety message is added from the associated tab.
			Tab(browser, "tpAssociated").Post(new Dictionary<string, string> { { "gdSafetyMessages$new$gcSortOrder", "1" }, { "gdSafetyMessages$new$gcMessage", "Asbestos in roof" } }, target: "gdSafetyMessages", argument: "i");
			Tab(browser, "tpComments").Post(new { HTMLComments1 = "Built 1960" }, "btnSave");
			// The upload goes to the acAssetAttachments control with a file name and its contents.
			Tab(browser, "tpAttach").Upload("acAssetAttachments", "plan.txt", "floor plan");

			// Reaching the building again through the lookup gives a new viewer, so the checks
			// below read what was saved, not the page just edited.
			browser.Start("Welririx.AssetManagement.Building.LookupBuildingAsset").Post(new { EBBuildingID = "B-210" }, "btnSearch");
			browser.Post(target: "gdSearch", argument: "s:" + browser.Keys("gdSearch", "s")[0]);
			Assert.Contains("Asbestos in roof", Tab(browser, "tpAssociated").Text);
			// The comments control's field name carries a prefix before HTMLComments1, so the
			// field is found by its suffix.
			Assert.Equal("Built 1960", Tab(browser, "tpComments").Fields().Single(f => f.Key.EndsWith("HTMLComments1")).Value);
			// Picks the href of the link whose text is plan.txt; the attachment= part marks it as
			// the download URL.
			Match link = Regex.Match(Tab(browser, "tpAttach").Html, "href=\"([^\"]*attachment=[^\"]*)\">plan.txt<");
			// Downloading must return the same text that was uploaded.
			Assert.Equal("floor plan", browser.Download(link.Groups[1].Value));
		}

		private Browser AddFloor(Browser browser, string floorId, string description = "")
		{
			// The "a" argument opens the grid's add form; button1 saves it.
			Tab(browser, "tpFloor").Post(target: "gdFloor", argument: "a");
			return browser.Post(new { ebFloorID = floorId, ebDescription = description }, "button1");
		}

		private Browser AddRoom(Browser browser, string roomId, string floorId)
		{
			// Rooms are added the same way, with the floor typed in rather than picked.
			Tab(browser, "tpRoom").Post(target: "gdRoom", argument: "a");
			return browser.Post(new { ebRoomID = roomId, ebFloorID = floorId }, "button1");
		}

		[Fact]
		public void FloorsAddEditDelete()
		{
			Browser browser = OpenBuilding("B-220");
			AddFloor(browser, "F1", "Ground");
			AddFloor(browser, "F2", "First");
			// A second F1 is refused with a message and the form stays open, so button2 below must
			// leave it.
			AddFloor(browser, "F1");
			Assert.Contains("Duplicate Floor ID found", browser.Messages());
			browser.Post(button: "button2");
			// Floor rows carry "u" postbacks keyed by stored key; both keys are kept to compare
			// after the deletes.
			string[] keys = browser.Keys("gdFloor", "u");
			Assert.Equal(2, keys.Length);

			// Editing opens the form with the floor ID disabled, so only the description can
			// change.
			browser.Post(target: "gdFloor", argument: "u:" + keys[1]);
			Assert.Contains("disabled", Regex.Match(browser.Html, "<input name=\"ebFloorID\"[^>]*>").Value);
			browser.Post(new { ebDescription = "First floor" }, "button1");
			Assert.Contains("First floor", browser.Text);

			// R1 on F1 means the first floor cannot be deleted without a confirmation.
			AddRoom(browser, "R1", "F1");
			// Deletion takes the row position, so "d:0" is the first row, F1, while edits take
			// keys.
			Tab(browser, "tpFloor").Post(target: "gdFloor", argument: "d:0");
			Assert.Contains("This floor has rooms", browser.Messages());
			// Cancelling the confirmation box keeps both floors and removes the box from the page.
			browser.Post(button: "btnBoxCancel");
			Assert.Equal(keys, browser.Keys("gdFloor", "u"));
			Assert.DoesNotContain("btnBox", browser.Html);
			// Confirming deletes F1; only F2's key remains.
			browser.Post(target: "gdFloor", argument: "d:0").Post(button: "btnBoxOk");
			Assert.Equal(new[] { keys[1] }, browser.Keys("gdFloor", "u"));
			// F2 has no rooms, so it goes at once, with no box and no message.
			browser.Post(target: "gdFloor", argument: "d:0");
			Assert.Empty(browser.Keys("gdFloor", "u"));
			Assert.Empty(browser.Messages());
		}

		[Fact]
		public void RoomsAddEdit()
		{
			Browser browser = OpenBuilding("B-230");
			AddFloor(browser, "F1");
			AddFloor(browser, "F2");
			Tab(browser, "tpRoom").Post(target: "gdRoom", argument: "a");
			// btnFloorPopup opens the floor picker; the room ID typed so far must survive the
			// round trip, as the check on ebRoomID shows.
			browser.Post(new { ebRoomID = "R1" }, "btnFloorPopup");
			// Picking F1 in the popup writes it back into ebFloorID.
			browser.Post(target: "gAssetPopup", argument: "s:F1");
			Assert.Equal("F1", browser.Value("ebFloorID"));
			Assert.Equal("R1", browser.Value("ebRoomID"));
			browser.Post(button: "button1");
			// A lower-case floor ID is accepted and shown as F2 in the grid.
			AddRoom(browser, "R2", "f2");
			// F9 is not a floor of B-230, so the form stays open with a message, and the next post
			// reuses it.
			AddRoom(browser, "R3", "F9");
			Assert.Contains("That floor is not in this building.", browser.Messages());
			// R1 is already taken, even when placed on another floor.
			browser.Post(new { ebRoomID = "R1", ebFloorID = "F2" }, "button1");
			Assert.Contains("Duplicate Room ID found", browser.Messages());
			// button2 leaves the form without saving.
			browser.Post(button: "button2");

			// The first room row is R1; its edit form shows the floor it was saved with.
			browser.Post(target: "gdRoom", argument: "u:" + browser.Keys("gdRoom", "u")[0]);
			Assert.Equal("F1", browser.Value("ebFloorID"));
			browser.Post(new { ebDescription = "Lobby" }, "button1");
			// The grid text shows ID, floor and description separated by spaces.
			Assert.Matches("R1 +F1 +Lobby", browser.Text);
			Assert.Matches("R2 +F2", browser.Text);
		}
	
		[Fact]
		public void AddressesLinkUnlink()
		{
			// B-300 gets an address only so that B-310 can find and link it.
			Tab(OpenBuilding("B-300"), "tpAddresses").Post(target: "gAddressesGrid", argument: "a").Post(new { ebNewStreet = "1 Main St", ebNewCity = "Springfield" }, "btnAdd");
			Browser browser = Tab(OpenBuilding("B-310"), "tpAddresses").Post(target: "gAddressesGrid", argument: "a");
			browser.Post(button: "btnAdd");
			// An empty new-address form is refused.
			Assert.Contains("Required", browser.Messages());
			browser.Post(new { ebNewStreet = "9 New Rd" }, "btnAdd");
			// A search for "1 main" finds the one address added to B-300; Assert.Single returns
			// its key.
			browser.Post(target: "gAddressesGrid", argument: "a").Post(new { ebStreet = "1 main" }, "btnSearch");
			string existing = Assert.Single(browser.Keys("gAddresses", "s"));
			browser.Post(target: "gAddresses", argument: "s:" + existing);
			// Linking the same address a second time must not add a row, so the grid still has
			// only the new road and the linked address.
			browser.Post(target: "gAddressesGrid", argument: "a").Post(new { ebStreet = "1 main" }, "btnSearch").Post(target: "gAddresses", argument: "s:" + existing);
			Assert.Equal(2, browser.Keys("gAddressesGrid", "d").Length);
			Assert.Contains("Springfield", browser.Text);

			// Unlinking by position removes the second row; each reopen reads the address list
			// from storage.
			browser.Post(target: "gAddressesGrid", argument: "d:1");
			Assert.DoesNotContain("Springfield", Tab(m_Site.Reopen("B-310"), "tpAddresses").Text);
			Assert.Contains("9 New Rd", Tab(m_Site.Reopen("B-310"), "tpAddresses").Text);
		}

		[Fact]
		public void AssociatedAssetsLinkWithSiteAndUnlink()
		{
			CreateBuilding("B-410", "Shed");
			Browser browser = OpenBuilding("B-400");
			AddFloor(browser, "F1");
			AddFloor(browser, "F2");
			AddRoom(browser, "R1", "F1");
			Tab(browser, "tpAssocAsset").Post(target: "gAssocAssets", argument: "a");
			// The picker does not offer the building itself.
			Assert.DoesNotContain("B-400", browser.Text);
			string shed = Stored("asset_key", "B-410").ToString();
			// Checked builds the form fields that tick the given rows; the row key is the asset
			// key read from the database.
			browser.Post(browser.Checked("gAssets", shed), target: "gAssets", argument: "m");
			// R1 is on F1, so siting on F2 with R1 is refused.
			browser.Post(new { ebFloor = "F2", ebRoom = "R1" }, "button1");
			Assert.Contains("That room is not on the chosen floor.", browser.Messages());
			// button3 with a floor and no room opens the room picker; picking its first row fills
			// ebRoom with R1.
			browser.Post(new { ebFloor = "F1", ebRoom = "" }, "button3");
			browser.Post(target: "gAssetPopup", argument: "s:" + browser.Keys("gAssetPopup", "s")[0]);
			Assert.Equal("R1", browser.Value("ebRoom"));
			browser.Post(button: "button1");
			Assert.Matches("B-410 +Shed +F1 +R1", browser.Text);
			// Siting stores the building's asset key as the shed's site_key.
			Assert.Equal(Stored("asset_key", "B-400"), Stored("site_key", "B-410"));

			// Unlinking the first row resets both of the shed's keys to 1.
			browser.Post(target: "gAssocAssets", argument: "d:0");
			Assert.Equal(1L, Stored("site_key", "B-410"));
			Assert.Equal(1L, Stored("room_key", "B-410"));
		}

		[Fact]
		public void ComponentsAddDelete()
		{
			Browser browser = Tab(OpenBuilding("B-500"), "tpComponents");
			// Two component rows are inserted, then btnSave writes them.
			browser.Post(new Dictionary<string, string> { { "gdComponents$new$gcComponentType", "ROOF" } }, target: "gdComponents", argument: "i");
			browser.Post(new Dictionary<string, string> { { "gdComponents$new$gcComponentType", "HVAC" } }, target: "gdComponents", argument: "i");
			browser.Post(button: "btnSave");
			// Grid returns the grid's rows as one string; ROOF must come before HVAC.
			Assert.Matches("ROOF .*HVAC ", Tab(m_Site.Reopen("B-500"), "tpComponents").Grid("gdComponents"));
			// Deleting the second row is stored at once: the reopened view no longer has HVAC,
			// with no further btnSave.
			browser.Post(target: "gdComponents", argument: "d:1");
			Browser reopened = Tab(m_Site.Reopen("B-500"), "tpComponents");
			Assert.DoesNotContain("HVAC", reopened.Grid("gdComponents"));
			Assert.Contains("Roof", reopened.Text);
		}
	
		private Browser StartWizard(string id)
		{
			// Leaves the browser on the wizard's second page, where floors, rooms, addresses,
			// assets and components are gathered before Finish.
			return new Browser(m_Site).Start("Welririx.AssetManagement.Building.BuildingAssetApplet").Post(new { EBUnitID = id, EBAssetDescription = "Wizard" }, "btnNext");
		}

		[Fact]
		public void CreateBuildingWithItsFloorsRoomsAddressesAssetsAndComponents()
		{
			CreateBuilding("B-610", "Kiosk");
			CreateBuilding("B-611", "Hut");
			CreateBuilding("B-612", "Tent");
			// Going back keeps the ID typed on the first page.
			Browser browser = StartWizard("B-600").Post(button: "btnPrevious");
			Assert.Equal("B-600", browser.Value("EBUnitID"));
			browser.Post(button: "btnNext");
			// Inside the wizard the grid forms work as in the viewer, but nothing is stored until
			// Finish.
			foreach (string floor in new[] { "F1", "F2" })
				browser.Post(target: "gdFloor", argument: "a").Post(new { ebFloorID = floor }, "button1");
			browser.Post(target: "gdRoom", argument: "a").Post(new { ebRoomID = "R1" }, "btnFloorPopup").Post(target: "gAssetPopup", argument: "s:F1").Post(button: "button1");
			browser.Post(target: "gdRoom", argument: "a").Post(new { ebRoomID = "R2", ebFloorID = "F2" }, "button1");
			// Before Finish, rooms are keyed by their ID, so "u:R2" opens R2's form.
			browser.Post(target: "gdRoom", argument: "u:R2");
			Assert.Equal("F2", browser.Value("ebFloorID"));
			browser.Post(new { ebDescription = "Second" }, "button1");
			Assert.Matches("R2 +Second +F2", browser.Grid("gdRoom"));
			// Deleting F2 in the wizard also drops R2 from the room grid, with no confirmation
			// box.
			browser.Post(target: "gdFloor", argument: "d:1");
			Assert.DoesNotContain("F2", browser.Grid("gdFloor"));
			Assert.DoesNotContain("R2", browser.Grid("gdRoom"));
			browser.Post(target: "gAddressesGrid", argument: "a").Post(new { ebNewStreet = "5 Wizard Way" }, "btnAdd");
			// gBldgAssocAssets is the wizard's associated-asset grid; "a" opens the same picker as
			// in the viewer.
			browser.Post(target: "gBldgAssocAssets", argument: "a");
			browser.Post(browser.Checked("gAssets", Stored("asset_key", "B-610").ToString()), target: "gAssets", argument: "m");
			browser.Post(new { ebFloor = "F1", ebRoom = "R1" }, "button1");
			Assert.Contains("B-610", browser.Grid("gBldgAssocAssets"));
			// Finish sites them in the order of the applet's Hashtable: the first of the two read goes to F1/R1, the other nowhere
			int kiosk = (int)(long)Stored("asset_key", "B-610"), hut = (int)(long)Stored("asset_key", "B-611"), tent = (int)(long)Stored("asset_key", "B-612");
			// A Hashtable enumerates its keys by hash position, not by insertion; its first key
			// other than the kiosk names the asset that will get F1/R1 at Finish.
			int sited = new Hashtable { { kiosk, 0 }, { hut, 0 }, { tent, 0 } }.Keys.Cast<int>().First(key => key != kiosk);
			foreach (int key in new[] { hut, tent })
				browser.Post(target: "gBldgAssocAssets", argument: "a").Post(browser.Checked("gAssets", key.ToString()), target: "gAssets", argument: "m").Post(key == sited ? new { ebFloor = "F1", ebRoom = "R1" } : new { ebFloor = "", ebRoom = "" }, "button1");
			browser.Post(new Dictionary<string, string> { { "gdComponents$new$gcComponentType", "ROOF" } }, target: "gdComponents", argument: "i");

			// Finish stores the building, and Open takes the browser to its viewer.
			browser.Post(button: "btnFinish").Post(button: "btnOpen");
			// Only F1 remains, since F2 was deleted in the wizard.
			Assert.Single(Tab(browser, "tpFloor").Keys("gdFloor", "u"));
			Assert.Contains(" F1 ", browser.Grid("gdFloor"));
			Assert.Matches("R1 +F1", Tab(browser, "tpRoom").Text);
			Assert.DoesNotContain("R2", browser.Text);
			Assert.Contains("5 Wizard Way", Tab(browser, "tpAddresses").Text);
			Assert.Contains("ROOF", Tab(browser, "tpComponents").Text);
			Assert.Matches("B-610 +Kiosk +F1 +R1", Tab(browser, "tpAssocAsset").Text);
			// Two rows are at F1/R1: the kiosk and the asset chosen above.
			Assert.Equal(2, Regex.Matches(browser.Grid("gAssocAssets"), "F1 +R1").Count);
		}

		[Fact]
		public void WizardRefusesDuplicatesAndUnknownFloors()
		{
			Browser browser = StartWizard("B-620");
			browser.Post(target: "gdFloor", argument: "a").Post(new { ebFloorID = "F1" }, "button1");
			browser.Post(target: "gdFloor", argument: "a").Post(new { ebFloorID = "F1" }, "button1");
			// Equal, not Contains: exactly one message is shown.
			Assert.Equal("Duplicate Floor ID found", browser.Messages());
			// The wizard's wording for an unknown floor is "Invalid Floor ID", not the viewer's.
			browser.Post(button: "button2").Post(target: "gdRoom", argument: "a").Post(new { ebRoomID = "R1", ebFloorID = "F9" }, "button1");
			Assert.Equal("Invalid Floor ID", browser.Messages());
			// "r1" clashes with R1, so room IDs compare without regard to case.
			browser.Post(new { ebRoomID = "R1", ebFloorID = "F1" }, "button1").Post(target: "gdRoom", argument: "a").Post(new { ebRoomID = "r1", ebFloorID = "F1" }, "button1");
			Assert.Equal("Duplicate Room ID found", browser.Messages());
			// After leaving the form, Finish still succeeds and lands on the status page.
			browser.Post(button: "button2").Post(button: "btnFinish");
			Assert.Contains("AssetManagementStatus.aspx", browser.Url);
		}
	
		// B-700 with F1 (R1) and F2 (R2); B-710 and B-720 sited at F1/R1
		private Browser BuildingWithTwoAssetsSited()
		{
			CreateBuilding("B-710", "Crane");
			CreateBuilding("B-720", "Silo");
			Browser browser = OpenBuilding("B-700");
			AddFloor(browser, "F1");
			AddFloor(browser, "F2");
			AddRoom(browser, "R1", "F1");
			AddRoom(browser, "R2", "F2");
			Tab(browser, "tpAssocAsset").Post(target: "gAssocAssets", argument: "a");
			// Both assets are ticked in one post, then sited at F1/R1 together.
			browser.Post(browser.Checked("gAssets", Stored("asset_key", "B-710").ToString(), Stored("asset_key", "B-720").ToString()), target: "gAssets", argument: "m");
			return browser.Post(new { ebFloor = "F1", ebRoom = "R1" }, "button1");
		}

		[Fact]
		public void MoveAssetsBetweenFloorsAndRooms()
		{
			Browser browser = BuildingWithTwoAssetsSited();
			Assert.Matches("B-720 +Silo +F1 +R1", browser.Grid("gAssocAssets"));
			// btnToRoom opens the room picker with the to-room typed so far.
			browser.Post(button: "btnMove").Post(new { ebFromRoom = "R1", ebToRoom = "R9" }, "btnToRoom");
			// The second picker row is R2; choosing it fills both the room and its floor.
			browser.Post(target: "gAssetPopup", argument: "s:" + browser.Keys("gAssetPopup", "s")[1]);
			Assert.Equal("R2", browser.Value("ebToRoom"));
			Assert.Equal("F2", browser.Value("ebToFloor"));
			// button1 lists the assets found at the from-location; both are at F1/R1.
			browser.Post(button: "button1");
			Assert.Equal(2, Regex.Matches(browser.Grid("gAssets"), "F1 +R1").Count);
			// Pressing on without ticking any asset is refused.
			browser.Post(button: "button1");
			Assert.Equal("Select Asset(s) to Move", browser.Messages());
			// button3 goes back to the criteria, which keep the from-room.
			browser.Post(button: "button3");
			Assert.Equal("R1", browser.Value("ebFromRoom"));
			browser.Post(button: "button1");
			// Ticking both and confirming moves them and returns to the viewer with a message.
			browser.Post(browser.Checked("gAssets", Stored("asset_key", "B-710").ToString(), Stored("asset_key", "B-720").ToString()), "button1");
			Assert.Contains("The assets were moved.", browser.Messages());
			Assert.Contains("BuildingAssetInfoViewer.aspx", browser.Url);
			Assert.Matches("B-710 +Crane +F2 +R2", browser.Grid("gAssocAssets"));
			// The building is reopened to confirm the move was stored.
			Assert.Matches("B-720 +Silo +F2 +R2", Tab(m_Site.Reopen("B-700"), "tpAssocAsset").Grid("gAssocAssets"));
		}

		[Fact]
		public void MoveAssetsRefusesWhatIsNotInTheBuilding()
		{
			Browser browser = OpenBuilding("B-730");
			AddFloor(browser, "F1");
			AddFloor(browser, "F2");
			AddRoom(browser, "R1", "F1");
			// Only a to-floor is given, so the from side is missing.
			browser.Post(button: "btnMove").Post(new { ebToFloor = "F2" }, "button1");
			Assert.Equal("Enter the floor or room to move from.", browser.Messages());
			browser.Post(new { ebFromFloor = "F9", ebToFloor = "" }, "button1");
			Assert.Equal("Enter the floor or room to move to.", browser.Messages());
			// Messages() joins several messages with "|", so both unknown locations are reported
			// at once.
			browser.Post(new { ebFromFloor = "F9", ebToFloor = "F2", ebToRoom = "R9" }, "button1");
			Assert.Equal("That floor is not in this building.|That room is not in this building.", browser.Messages());
			// R1 lies on F1, so F2/R1 does not match.
			browser.Post(new { ebFromFloor = "F2", ebFromRoom = "R1", ebToRoom = "" }, "button1");
			Assert.Equal("That room is not on the given floor.", browser.Messages());
			// Every refusal keeps the browser on the move page.
			Assert.Contains("MoveBuildingAssets.aspx", browser.Url);
		}
	}
}
