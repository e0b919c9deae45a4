/*
 * Exercises the business layer without the browser. It saves, changes and reloads a building with
 * its floor collection, and checks that attachments are listed only for their owner. It also
 * covers nested transactions, Result arithmetic, and child applets started inside a session
 * Hashtable and returned to their parent. Each fact works on a fresh database set up by the
 * constructor.
 */
using System.Collections;
using System.Linq;
using Welririx.AssetManagement.Building;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Xunit;

namespace Welririx.Tests
{
	// the components, collections, transactions and rule calls that every job rests on
	[Collection("Site")]
	public class CoreTests
	{
		/// <summary>
		/// xUnit builds a new instance for each fact, so every fact here starts on a fresh
		/// database.
		/// </summary>
		public CoreTests()
		{
			Site.FreshDatabase();
		}

		private static string[] FloorIds(int buildingKey)
		{
			// Loads the floor collection filtered by the given building key and returns the floor
			// IDs in load order.
			BuildingFloorCollection floors = new BuildingFloorCollection { Building = buildingKey };
			floors.Load();
			return floors.Cast<BuildingFloor>().Select(f => f.FloorID).ToArray();
		}

		[Fact]
		public void SavingACollectionAddsUpdatesAndDeletesItsItems()
		{
			// With ProcessCollectionsRecursively set, Add also inserts the floors and gives each
			// one a key and a back-reference to the building, as the check after it shows.
			Building building = new Building { ID = "B-1", ProcessCollectionsRecursively = true };
			building.BuildingFloors.Add(new BuildingFloor { FloorID = "F1" });
			building.BuildingFloors.Add(new BuildingFloor { FloorID = "F2" });
			building.Add();
			Assert.True(building.BuildingFloors.Cast<BuildingFloor>().All(f => f.FloorDetailKey > 1 && f.Building.AssetKey == building.AssetKey));

			Building other = new Building { ID = "B-2", ProcessCollectionsRecursively = true };
			other.BuildingFloors.Add(new BuildingFloor { FloorID = "G1" });
			other.Add();
			// Loading with building key 1 is expected to yield the floors of both buildings, F1,
			// F2 and G1.
			Assert.Equal(new[] { "F1", "F2", "G1" }, FloorIds(1));

			// A load by key followed by a remove, an edit and an add; one Update applies all
			// three.
			Building loaded = new Building { AssetKey = building.AssetKey, ProcessCollectionsRecursively = true };
			loaded.LoadByKey();
			BuildingFloor[] floors = loaded.BuildingFloors.Cast<BuildingFloor>().ToArray();
			loaded.BuildingFloors.Remove(floors[0]);
			floors[1].Description = "First";
			loaded.BuildingFloors.Add(new BuildingFloor { FloorID = "F3" });
			loaded.Update();
			Assert.Equal(new[] { "F2", "F3" }, FloorIds(building.AssetKey));
			// The edit of F2's description reached the row.
			Assert.Equal("First", Database.Query("SELECT description FROM bldg_floor WHERE floor_id = 'F2'").Rows[0][0]);
		}

		[Fact]
		public void AttachmentsAreSavedAndListedForTheirOwnerOnly()
		{
			Building building = new Building { ID = "B-1" };
			building.Add();
			ComponentCollection attachments = Attachment.Of(building);
			attachments.Add(new Attachment { FileName = "plan.txt" });
			attachments.Update();
			Assert.Equal("plan.txt", Attachment.Of(building).Cast<Attachment>().Single().FileName);
			// A building that was never added has no attachments, so the list is empty.
			Assert.Empty(Attachment.Of(new Building { ID = "B-2" }));
		}

		[Fact]
		public void OnlyTheOutermostCommitCommitsAndARollBackUndoesAll()
		{
			Building building = new Building { ID = "B-1" };
			// Only the outer level decides: the inner commit left B-2 pending, and the outer roll
			// back removed both rows.
			building.BeginTransaction("outer");
			building.Add();
			building.BeginTransaction("inner");
			new Building { ID = "B-2" }.Add();
			building.CommitTransaction("inner");
			building.RollBackTransaction("outer");
			Assert.Equal(0, Database.Query("SELECT * FROM asset").Rows.Count);

			// With both levels committed the row remains and LoadByID reports success; an unknown
			// ID reports no data found rather than an error.
			building.BeginTransaction("outer");
			building.BeginTransaction("inner");
			building.Add();
			building.CommitTransaction("inner");
			building.CommitTransaction("outer");
			Assert.Equal(1, Database.Query("SELECT * FROM asset").Rows.Count);
			Assert.True(new Building { ID = "B-1" }.LoadByID().IsSuccess);
			Assert.True(new Building { ID = "B-9" }.LoadByID().IsNoDataFound);
		}

		[Fact]
		public void ResultsKeepTheWorstAndTheNoDataFound()
		{
			// Adding Results keeps the worst one: an error anywhere makes the sum fail and keeps
			// its message, while NoDataFound survives Success on either side.
			Result error = new Result(1, ResultSeverity.Error, "broken");
			Assert.False((Result.Success + error + Result.Success).IsSuccess);
			Assert.Equal("broken", (Result.NoDataFound + error).Message);
			Assert.True((Result.Success + Result.NoDataFound).IsNoDataFound);
			Assert.True((Result.NoDataFound + Result.Success).IsNoDataFound);
		}

		[Fact]
		public void ChildAppletsStartWithConvertedArgumentsAndReturnToTheirParent()
		{
			Building building = new Building { ID = "B-1", ProcessCollectionsRecursively = true };
			building.BuildingFloors.Add(new BuildingFloor { FloorID = "F1" });
			building.Add();
			Hashtable session = new Hashtable();
			// The key is passed as an int argument; TakeNavigation returns the viewer's URL with
			// its instance id as app.
			ChildVisualApplet viewer = ChildVisualApplet.Start("Welririx.AssetManagement.Building.BuildingAssetInfoViewerApplet", session, null, null, new object[] { building.AssetKey });
			Assert.EndsWith("BuildingAssetInfoViewer.aspx?app=" + viewer.VContext.InstanceId, ChildVisualApplet.TakeNavigation(session));
			// The floor key is passed as a string; the rule starts UpdateBuildingFloorApplet in
			// the same session table with that floor loaded.
			viewer.RunRule("OnFloorUpd", "gdFloor", new object[] { building.BuildingFloors.Cast<BuildingFloor>().Single().FloorDetailKey.ToString() });
			UpdateBuildingFloorApplet child = session.Values.OfType<UpdateBuildingFloorApplet>().Single();
			Assert.Equal("F1", ((BuildingFloor)child.CompList.GetByID("BuildingFloor")).FloorID);
			Assert.EndsWith("BuildingFloorAdd.aspx?app=" + child.VContext.InstanceId, ChildVisualApplet.TakeNavigation(session));
			// A room key that cannot be converted leaves an Error: message on the viewer instead
			// of throwing.
			viewer.RunRule("OnRoomUpd", "gdRoom", new object[] { "x" });
			Assert.StartsWith("Error:", (string)viewer.Messages[0]);
			// Closing the child removes it from the session and sends navigation back to the
			// viewer's URL.
			child.CloseModalView();
			Assert.Null(ChildVisualApplet.Find(session, child.VContext.InstanceId));
			Assert.EndsWith("?app=" + viewer.VContext.InstanceId, ChildVisualApplet.TakeNavigation(session));
		}
	}
}
