/*
 * Defines a small floor-and-room record type and an info-viewer page class. The page declares
 * protected control fields for its grids, edit boxes, asset controls and tabs. During
 * initialization it hooks an empty Page_Load handler to the Load event. No code in this file reads
 * or fills the controls or creates AssocAsset instances.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Welririx;

using Welririx.UI.Web.Controls;
using Welririx.Property;
using System.Data.SqlClient;


namespace Welririx.AssetManagement.Building
{
    /// <summary>
    /// Holds an integer key with floor and room text, and performs no validation or lookup.
    /// </summary>
    public class AssocAsset
    {
        /// <summary>
        /// The initializer value is always replaced, because the only constructor assigns Key.
        /// </summary>
        private int _Key = 1;
        private string _Floor = "";
        private string _Room = "";

        /// <summary>
        /// Assigns through the properties, so null floor or room values are stored as given and
        /// replace the empty-string defaults. Any integer key, including zero or negative, is
        /// accepted.
        /// </summary>
        public AssocAsset(int _key, string _floor, string _room)
        {
            Key = _key;
            Floor = _floor;
            Room = _room;

        }

        public int Key
        {
            get
            {
                return _Key;
            }
            set
            {
                _Key = value;
            }
        }

        /// <summary>
        /// Plain pass-through accessor, like Key and Room, so callers can change a value after
        /// construction.
        /// </summary>
        public string Floor
        {
            get
            {
                return _Floor;
            }
            set
            {
                _Floor = value;
            }
        }

        public string Room
        {
            get
            {
                return _Room;
            }
            set
            {
                _Room = value;
            }
        }
    }

    /// <summary>
    /// Building Asset screen's InfoViewer Page.
    /// </summary>
    public class BuildingAssetInfoViewer : Welririx.UI.Web.Controls.InfoViewerPage
    {
        /// <summary>
        /// Web Forms assigns each protected field from the markup control whose ID matches the
        /// field name. A field with no matching control stays null.
        /// </summary>
        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
        protected Welririx.UI.Web.Controls.GroupBox GBComments;
        protected Welririx.UI.Web.Controls.HTMLComments HTMLComments1;
        protected Welririx.UI.Web.Controls.AttachmentsCtl acAssetAttachments;
        protected Welririx.UI.Web.Controls.Grid gdRoom;
        protected Welririx.UI.Web.Controls.Grid gdFloor;
        protected Welririx.UI.Web.Controls.GroupBox GBAssociated;
        protected Welririx.UI.Web.Controls.EditBox ebUnitType;
        protected Welririx.UI.Web.Controls.EditBox EBInstalledDate;
        protected Welririx.UI.Web.Controls.EditBox EBExpireDate;
        protected Welririx.UI.Web.Controls.EditBox EBExpiredBy;
        protected Welririx.UI.Web.Controls.EditBox EBServiceStatus;
        protected Welririx.UI.Web.Controls.EditBox EBOwnership;
        protected Welririx.UI.Web.Controls.EditBox EBAsBuilt;
        protected Welririx.UI.Web.Controls.EditBox EBBudgetNumber;
        protected Welririx.UI.Web.Controls.AssetControl ACComplex;
        protected Welririx.UI.Web.Controls.AssetControl ACStreetSegment;
        protected Welririx.UI.Web.Controls.GroupBox GroupBox2;
        protected Welririx.UI.Web.Controls.EditBox EBArea;
        protected Welririx.UI.Web.Controls.EditBox EBSubArea;
        protected Welririx.UI.Web.Controls.EditBox EBDistrict;
        protected Welririx.UI.Web.Controls.EditBox EBLocation;
        protected Welririx.UI.Web.Controls.EditBox EBMapNumber;
        protected Welririx.UI.Web.Controls.EditBox EBParcel;
        protected Welririx.UI.Web.Controls.EditBox EBXCoordinate;
        protected Welririx.UI.Web.Controls.EditBox EBYCoordinate;
        protected Welririx.UI.Web.Controls.EditBox EBZCoordinate;
        protected Welririx.Property.AddressControl uccAddress;
        protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
        protected Welririx.UI.Web.Controls.EditBox EBUnitID;
        protected Welririx.UI.Web.Controls.EditBox EBAssetDescription;
        protected Welririx.UI.Web.Controls.Grid gAssocAssets;
        protected Welririx.UI.Web.Controls.GridColumn gcFloorKey;
        protected Welririx.UI.Web.Controls.AssetControl ACUsageArea;
        protected Welririx.UI.Web.Controls.TabPane TPViewer;
        protected Welririx.UI.Web.Controls.MenuCommand mcCreateWO;
        protected Welririx.UI.Web.Controls.Grid gAddressesGrid;

        /// <summary>
        /// Runs on every request, postbacks included, after InitializeComponent subscribes it, and
        /// currently leaves every control unchanged.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        #region Web Form Designer generated code
        /// <summary>
        /// The handler is subscribed here because the Init stage comes before the Load stage, so it
        /// is in place before Load is raised.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // Calling the base method raises the Init event for other subscribers; removing it
            // would skip them.
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
