/*
 * Edits one ObjectRepositoryPage in place. Load copies the page's properties into the text boxes
 * and builds three list views. The Add, Edit, Copy, Delete, Up and Down handlers choose a list by
 * the selected tab's text, change the page's own lists, and then have UpdateListViews rebuild
 * every list from the page. Rows are matched back to page objects by rebuilding lookup keys from
 * cell text, so every handler depends on the column order set in Load. When the WebController is
 * initialized, control rows show a live element count, selecting a row highlights elements, and
 * Scan runs an Enroller against the driver. OK and Preview validate through CheckPage, which reads
 * the duplicate flags left by the last rebuild, and then write the trimmed form values back to the
 * page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Talritix.CodeGenerators;
using Talritix.Configurations;
using Talritix.Enrollers;
using Talritix.ObjectRepositories;
using Talritix.WebControllers;
using Talritix.WinApp.Utilities;

/// <summary>
/// Dialog that edits one repository page: its properties and its lists of synchronizers, members
/// and controls, with scanning, element highlighting and code preview when a browser is running.
/// </summary>
internal class RepositoryPageDialog : DialogBase
{
    /// <summary>
    /// Passed to ControlDialog, copied and adjusted for a Scan, and used to pick the code generator
    /// and coding language in Preview.
    /// </summary>
    private Configuration _configuration;
    /// <summary>
    /// Repository that holds every page; OK and Preview may delete a page from it by name, Preview
    /// adds the edited page to it, and the child dialogs receive it.
    /// </summary>
    private ObjectRepository _objectRepository;
    /// <summary>
    /// Page being edited. Add, Edit, Copy, Delete, Up and Down change its lists at once, not when
    /// OK is pressed, and nothing in this dialog reverses those changes on Cancel.
    /// </summary>
    private ObjectRepositoryPage _objectRepositoryPage;
    /// <summary>
    /// Browser controller. It is asked whether it is initialized at construction, in Load and on
    /// every selection change in the controls list, and Scan takes its driver.
    /// </summary>
    private WebController _webController;
    /// <summary>
    /// True when the dialog was opened for a new page. It decides whether OK checks for an existing
    /// page with the same name, whether Scan asks about a changed name, and it is passed to
    /// EnrollerOptionsDialog.
    /// </summary>
    private bool _add;
    /// <summary>
    /// Snapshot taken in the constructor. Load uses it for the Count column and UpdateListViews for
    /// the count cell and column sizing, while the Scan button and ItemSelectionChanged ask the
    /// controller again.
    /// </summary>
    private bool _initialized;
    /// <summary>
    /// When set, Load moves the window and FormClosing quits the controller.
    /// </summary>
    private bool _enroller;
    /// <summary>
    /// These three flags are set by UpdateListViews when a list holds repeated keys and are read by
    /// CheckPage to block OK and Preview.
    /// </summary>
    private bool _duplicateSynchronizer;
    private bool _duplicateMember;
    private bool _duplicateControl;

    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Designer controls, created and wired in InitializeComponent.
    /// </summary>
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Panel panelFooter;
    private System.Windows.Forms.Panel panelProperties;
    private System.Windows.Forms.GroupBox groupBoxProperties;
    private System.Windows.Forms.Panel panelContent;
    private System.Windows.Forms.GroupBox groupBoxObjects;
    private System.Windows.Forms.ListView listViewControls;
    private System.Windows.Forms.Panel panelControl;
    private System.Windows.Forms.Button buttonEdit;
    private System.Windows.Forms.Button buttonAdd;
    private System.Windows.Forms.Button buttonDelete;
    private System.Windows.Forms.Label labelName;
    private System.Windows.Forms.TextBox textBoxName;
    private System.Windows.Forms.Label labelBase;
    private System.Windows.Forms.TextBox textBoxBase;
    private System.Windows.Forms.TabControl tabControlObjects;
    private System.Windows.Forms.TabPage tabPageSynchronizers;
    private System.Windows.Forms.TabPage tabPageMembers;
    private System.Windows.Forms.TabPage tabPageControls;
    private System.Windows.Forms.ListView listViewSynchronizers;
    private System.Windows.Forms.Label labelTitle;
    private System.Windows.Forms.TextBox textBoxTitle;
    private System.Windows.Forms.ListView listViewMembers;
    private System.Windows.Forms.Button buttonBrowseBaseObject;
    private System.Windows.Forms.Label labelUrl;
    private System.Windows.Forms.TextBox textBoxUrl;
    private System.Windows.Forms.Button buttonCopy;
    private System.Windows.Forms.Button buttonScan;
    private System.Windows.Forms.Panel panelSpace;
    private System.Windows.Forms.Button buttonUp;
    private System.Windows.Forms.Button buttonDown;
    private System.Windows.Forms.Button buttonPreview;
    private System.Windows.Forms.CheckBox checkBoxModel;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;

    /// <summary>
    /// Whether the browser controller is initialized is read once here and decides, for the life of
    /// the dialog, whether the Count column exists and whether highlighting is attempted from the
    /// list.
    /// </summary>
    public RepositoryPageDialog
    (
        Configuration configuration,
        ObjectRepository objectRepository,
        ObjectRepositoryPage objectRepositoryPage,
        bool add,
        WebController webController
    )
    { 
        this._configuration = configuration;
        this._objectRepository = objectRepository;
        this._objectRepositoryPage = objectRepositoryPage;
        this._add = add;
        this._webController = webController;

        // IsInitialized is called again later in Load and in ItemSelectionChanged, so those checks
        // can see a different state than the one stored in _initialized.
        if (webController.IsInitialized()) 
        {
            this._initialized = true;
        }

        // Creates the controls and attaches every handler in this class, including Load; the
        // columns and field values are filled later, in Load.
        this.InitializeComponent();

        // TopMost keeps the dialog above other windows while a browser is running; child dialogs
        // receive the same setting.
        this.TopMost = _initialized;
    }
    /// <summary>
    /// Runs when the form is first shown. The column order defined here is the order in which every
    /// handler reads SubItems by index, so adding or moving a column means changing those indexes
    /// too.
    /// </summary>
    private void RepositoryPageDialog_Load(object sender, System.EventArgs e)
    {
        this.listViewSynchronizers.View = System.Windows.Forms.View.Details;
        // Synchronizer cells: 0 row number, 1 How, 2 Using. Edit, Delete and Up/Down read cells 1
        // and 2.
        this.listViewSynchronizers.Columns.Add("Id", 25, System.Windows.Forms.HorizontalAlignment.Left);
        this.listViewSynchronizers.Columns.Add("How", 100, System.Windows.Forms.HorizontalAlignment.Left);
        this.listViewSynchronizers.Columns.Add("Using", 100, System.Windows.Forms.HorizontalAlignment.Left);

        this.listViewMembers.View = System.Windows.Forms.View.Details;
        // Member cells: 0 row number, 1 Name, 2 Page. Edit reads both, Delete reads only cell 1.
        this.listViewMembers.Columns.Add("Id", 25, System.Windows.Forms.HorizontalAlignment.Left);
        this.listViewMembers.Columns.Add("Name", 200, System.Windows.Forms.HorizontalAlignment.Left);
        this.listViewMembers.Columns.Add("Page", 200, System.Windows.Forms.HorizontalAlignment.Left);
        
        this.listViewControls.View = System.Windows.Forms.View.Details;
        // Control cells: 0 row number, 1 Name, 2 Type, 3 How, 4 Using, 5 Target. Edit, Copy,
        // Delete and ItemSelectionChanged read cells 1 to 4 by index.
        this.listViewControls.Columns.Add("Id", 25, System.Windows.Forms.HorizontalAlignment.Left);
        this.listViewControls.Columns.Add("Name", 200, System.Windows.Forms.HorizontalAlignment.Left);
        this.listViewControls.Columns.Add("Type", 100, System.Windows.Forms.HorizontalAlignment.Left);
        this.listViewControls.Columns.Add("How", 75, System.Windows.Forms.HorizontalAlignment.Left);
        this.listViewControls.Columns.Add("Using", 200, System.Windows.Forms.HorizontalAlignment.Left);
        this.listViewControls.Columns.Add("Target", 100, System.Windows.Forms.HorizontalAlignment.Left);

        // Added only when a browser is running; UpdateListViews adds the matching seventh cell
        // under the same condition.
        if (this._initialized)
        {
            this.listViewControls.Columns.Add("Count", 75, System.Windows.Forms.HorizontalAlignment.Right);
        }

        // The placeholder is shown only while the box is empty, so a page without a name shows
        // "HomePage" greyed out.
        this.textBoxName.PlaceholderText = "HomePage";
        // A null page property leaves the text box empty, because WinForms turns a null Text into
        // an empty string.
        this.textBoxName.Text = this._objectRepositoryPage.Name;
        this.textBoxTitle.Text = this._objectRepositoryPage.Title;
        this.textBoxUrl.Text = this._objectRepositoryPage.Url;
        // The Base box is read-only, so its value changes only through the browse button or a
        // Scan.
        this.textBoxBase.Text = this._objectRepositoryPage.Base;
        this.checkBoxModel.Checked = this._objectRepositoryPage.Model;

        // Scanning needs a live driver, so the button is disabled without one.
        if (this._webController.IsInitialized())
        {
            this.buttonScan.BackColor = Color.PaleGoldenrod;
        }
        else
        {
            this.buttonScan.Enabled = false;
        }

        // Moves the window relative to where it is, using the primary screen size and the dialog
        // size.
        if (this._enroller)
        {
            var screenWidth = Screen.PrimaryScreen.Bounds.Width;
            var screenHeight = Screen.PrimaryScreen.Bounds.Height;
            // Integer arithmetic: a 1920-pixel screen and an 800-pixel dialog give 1920 / 2 - 400
            // - 100 = 460, which is added to the current X; the same rule applies vertically.
            var locationX = screenWidth / 2 - this.Width / 2 - 100;
            var locationY = screenHeight / 2 - this.Height / 2 - 100;
            this.Location = new System.Drawing.Point(this.Location.X + locationX, this.Location.Y + locationY);
        }

        // Fills the lists and sets the duplicate flags, which CheckPage needs even if the user
        // changes nothing.
        this.UpdateListViews();
    }
    /// <summary>
    /// Runs on every close, whether through OK, Cancel or the window frame.
    /// </summary>
    private void RepositoryPageDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
        if (this._enroller)
        {
            // Quits the controller only in the _enroller case; otherwise the browser is left
            // running for the caller.
            this._webController.Quit();   
        }
    }
    /// <summary>
    /// Double-click goes to Edit, which ignores sender and arguments and works from the selected
    /// tab.
    /// </summary>
    private void ListViewControls_DoubleClick(object sender, System.EventArgs e)
    {
        this.ButtonEdit_Click(null, null);
    }
    /// <summary>
    /// Same routing as the controls list; Edit then chooses the list from the selected tab.
    /// </summary>
    private void ListViewSynchronizers_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        this.ButtonEdit_Click(null, null);
    }
    private void ListViewMembers_MouseDoubleClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
    {
        this.ButtonEdit_Click(null, null);
    }
    /// <summary>
    /// Selection is cleared before the lists are rebuilt so that ItemSelectionChanged runs for the
    /// old rows while their cells still hold Type, How and Using; on the controls list this removes
    /// browser highlights. The row is then reselected by the value in column subItem and the list
    /// takes focus.
    /// </summary>
    private void SelectItem(System.Windows.Forms.ListView listView, int subItem, string value)
    {
        listView.SelectedItems.Clear();

        this.UpdateListViews();

        base.SelectItem(listView, subItem, value);

        // Gives the list keyboard focus, so the KeyDown shortcuts act on it at once.
        listView.Select();
    }
    /// <summary>
    /// Dispatches on the selected tab's text, which must match the ObjectTypes names; any other tab
    /// does nothing.
    /// </summary>
    private void ButtonAdd_Click(object sender, System.EventArgs e)
    {
        // The designer opens the dialog on the Controls tab (SelectedIndex 2), and the tab texts
        // set there must equal these ToString values.
        if (this.tabControlObjects.SelectedTab.Text == ObjectTypes.Synchronizers.ToString())
        {
            // The new object reaches the page only after OK and a duplicate check; on Cancel it is
            // dropped.
            var objectRepositorySynchronizer = new ObjectRepositorySynchronizer();

            // New synchronizers start with css as their How.
            objectRepositorySynchronizer.How = SynchronizerTypes.css.ToString();

            // Child dialogs get this dialog's TopMost setting, so they are not hidden behind it
            // while a browser is running.
            var synchronizerDialog = new SynchronizerDialog(this._objectRepositoryPage, objectRepositorySynchronizer, this.TopMost);

            if (synchronizerDialog.ShowDialog() == DialogResult.OK)
            {
                // Duplicates are detected after the dialog closes, so the user can edit freely; a
                // duplicate is discarded with a warning and the list is left unchanged.
                if (!this._objectRepositoryPage.IsSynchronizerAdded(objectRepositorySynchronizer))
                {
                    this._objectRepositoryPage.AddSynchronizer(objectRepositorySynchronizer);

                    // SelectItem rebuilds every list, so the new row appears and is then found by
                    // its Using text in column 2.
                    this.SelectItem(this.listViewSynchronizers, 2, objectRepositorySynchronizer.Using);
                }
                else
                {
                    this.ShowWarningMessage("The synchronizer is already defined...");
                }
            }
        }
        else if (this.tabControlObjects.SelectedTab.Text == ObjectTypes.Members.ToString())
        {
            // Unlike synchronizers and controls, members start with no default values.
            var objectRepositoryMember = new ObjectRepositoryMember();

            // The member dialog also receives the repository, which the synchronizer dialog does
            // not.
            var memberDialog = new MemberDialog(this._objectRepository, this._objectRepositoryPage, objectRepositoryMember, this.TopMost);

            if (memberDialog.ShowDialog() == DialogResult.OK)
            {
                if (!this._objectRepositoryPage.IsMemberAdded(objectRepositoryMember))
                {
                    this._objectRepositoryPage.AddMember(objectRepositoryMember);

                    // Reselected by Name in column 1.
                    this.SelectItem(this.listViewMembers, 1, objectRepositoryMember.Name);
                }
                else
                {
                    this.ShowWarningMessage("The member is already defined...");
                }
            }
        }
        else if (this.tabControlObjects.SelectedTab.Text == ObjectTypes.Controls.ToString())
        {
            // Starting values shown in the control dialog: Generic type, located by Id, empty
            // name, locator and target.
            var objectRepositoryControl = new ObjectRepositoryControl();

            objectRepositoryControl.Name = string.Empty;
            objectRepositoryControl.Type = ControlTypes.Generic.ToString();
            objectRepositoryControl.How = ControlHows.Id.ToString();
            objectRepositoryControl.Using = string.Empty;
            objectRepositoryControl.Target = string.Empty;

            // The control dialog receives the configuration and repository but not the page.
            var controlDialog = new ControlDialog(this._configuration, this._objectRepository, objectRepositoryControl, this.TopMost);

            if (controlDialog.ShowDialog() == DialogResult.OK)
            {
                // IsControlAdded compares the filled-in control with those already on the page; a
                // match leaves the page unchanged.
                if (!this._objectRepositoryPage.IsControlAdded(objectRepositoryControl))
                {
                    this._objectRepositoryPage.AddControl(objectRepositoryControl);

                    this.SelectItem(this.listViewControls, 1, objectRepositoryControl.Name);
                }
                else
                {
                    this.ShowWarningMessage("The control is already defined...");
                }
            }
        }
    }
    private void ButtonEdit_Click(object sender, System.EventArgs e)
    {
        // Edit works on the first selected row only, even when several rows are selected.
        if (this.tabControlObjects.SelectedTab.Text == ObjectTypes.Synchronizers.ToString())
        {
            if (this.listViewSynchronizers.SelectedItems.Count > 0)
            {
                var synchronizerKey = new ObjectRepositorySynchronizer();

                // The key is rebuilt from the visible cells, so it matches the page object only
                // while the list reflects the page.
                synchronizerKey.How = this.listViewSynchronizers.SelectedItems[0].SubItems[1].Text;
                synchronizerKey.Using = this.listViewSynchronizers.SelectedItems[0].SubItems[2].Text;
            
                // The row's How and Using form a lookup key; the dialog receives the object
                // returned from the page, not this key object.
                var objectRepositorySynchronizer = this._objectRepositoryPage.GetSynchronizer(synchronizerKey);

                // Nothing is written back here after OK; the rebuilt list shows whatever the
                // page's object now holds.
                var synchronizerDialog = new SynchronizerDialog(this._objectRepositoryPage, objectRepositorySynchronizer, this.TopMost);

                if (synchronizerDialog.ShowDialog() == DialogResult.OK)
                {
                    // Edits are not checked for duplicates here; a repeated key is marked orange
                    // by UpdateListViews and then stops OK through CheckPage.
                    this.SelectItem(this.listViewSynchronizers, 2, objectRepositorySynchronizer.Using);
                }
            }
        }
        else if (this.tabControlObjects.SelectedTab.Text == ObjectTypes.Members.ToString())
        {
            if (this.listViewMembers.SelectedItems.Count > 0)
            {
                var memberKey = new ObjectRepositoryMember();

                // Members are looked up by Name and Page, the two columns the list shows.
                memberKey.Name = this.listViewMembers.SelectedItems[0].SubItems[1].Text;
                memberKey.Page = this.listViewMembers.SelectedItems[0].SubItems[2].Text;

                // The key object is only used for lookup and is then discarded.
                var objectRepositoryMember = this._objectRepositoryPage.GetMember(memberKey);

                var memberDialog = new MemberDialog(this._objectRepository, this._objectRepositoryPage, objectRepositoryMember, this.TopMost);

                if (memberDialog.ShowDialog() == DialogResult.OK)
                {
                    // Reselected by the member's Name after the edit, so a renamed member is still
                    // found.
                    this.SelectItem(this.listViewMembers, 1, objectRepositoryMember.Name);
                }
            }
        }
        else if (this.tabControlObjects.SelectedTab.Text == ObjectTypes.Controls.ToString())
        {
            if (this.listViewControls.SelectedItems.Count > 0)
            {
                // Name, Type, How and Using form the lookup key; Target is not part of it.
                var controlKey = new ObjectRepositoryControl();

                controlKey.Name = this.listViewControls.SelectedItems[0].SubItems[1].Text;
                controlKey.Type = this.listViewControls.SelectedItems[0].SubItems[2].Text;
                controlKey.How = this.listViewControls.SelectedItems[0].SubItems[3].Text;
                controlKey.Using = this.listViewControls.SelectedItems[0].SubItems[4].Text;
            
                // The dialog below works on this returned object.
                var objectRepositoryControl = this._objectRepositoryPage.GetControl(controlKey);

                // The control dialog changes this object directly, so the name is captured now and
                // compared with the object's Name once the dialog returns OK.
                var name = objectRepositoryControl.Name;

                var controlDialog = new ControlDialog(this._configuration, this._objectRepository, objectRepositoryControl, this.TopMost);

                if (controlDialog.ShowDialog() == DialogResult.OK)
                {
                    if (name != objectRepositoryControl.Name)
                    {
                        var originalName = objectRepositoryControl.Name;

                        objectRepositoryControl.Name = name;

                        // The object is put back under the name it had before the dialog, and the
                        // name entered in the dialog is passed to RenameControl as a separate
                        // argument.
                        this._objectRepositoryPage.RenameControl(objectRepositoryControl, originalName);
                    }

                    // Reselected by whatever Name the object holds after the rename step.
                    this.SelectItem(this.listViewControls, 1, objectRepositoryControl.Name);
                }
            }
        }
    }
    private void ButtonCopy_Click(object sender, System.EventArgs e)
    {
        // Only controls can be copied; for synchronizers and members a selected row brings a
        // warning, and with no selection nothing happens.
        if (this.tabControlObjects.SelectedTab.Text == ObjectTypes.Synchronizers.ToString())
        {
            if (this.listViewSynchronizers.SelectedItems.Count > 0)
            {
                this.ShowWarningMessage("Copying a Synchronizer is not possible...");
                return;
            }
        }
        else if (this.tabControlObjects.SelectedTab.Text == ObjectTypes.Members.ToString())
        {
            if (this.listViewMembers.SelectedItems.Count > 0)
            {
                this.ShowWarningMessage("Copying a Member is not possible...");
                return;
            }
        }
        else if (this.tabControlObjects.SelectedTab.Text == ObjectTypes.Controls.ToString())
        {
            if (this.listViewControls.SelectedItems.Count > 0)
            {
                // A new object is built from the cells, so the selected control on the page is
                // left unchanged.
                var objectRepositoryControl = new ObjectRepositoryControl();

                objectRepositoryControl.Name = this.listViewControls.SelectedItems[0].SubItems[1].Text;
                objectRepositoryControl.Type = this.listViewControls.SelectedItems[0].SubItems[2].Text;
                objectRepositoryControl.How = this.listViewControls.SelectedItems[0].SubItems[3].Text;
                objectRepositoryControl.Using = this.listViewControls.SelectedItems[0].SubItems[4].Text;

                // The copy starts from the selected row with "Copy" appended, e.g. "LoginButton"
                // becomes "LoginButtonCopy". Target is not read from the row.
                objectRepositoryControl.Name = objectRepositoryControl.Name + "Copy";

                // The user edits the copy before it is added; Cancel drops it.
                var controlDialog = new ControlDialog(this._configuration, this._objectRepository, objectRepositoryControl, this.TopMost);

                if (controlDialog.ShowDialog() == DialogResult.OK)
                {
                    // A copy whose edited values match an existing control is rejected with a
                    // warning rather than added.
                    if (!this._objectRepositoryPage.IsControlAdded(objectRepositoryControl))
                    {
                        // The copy is appended to the end of the page's control list.
                        this._objectRepositoryPage.AddControl(objectRepositoryControl);

                        this.SelectItem(this.listViewControls, 1, objectRepositoryControl.Name);
                    }
                    else
                    {
                        this.ShowWarningMessage("The control is already defined...");
                    }   
                }
            }
        }
    }
    private void ButtonDelete_Click(object sender, System.EventArgs e)
    {
        // One confirmation covers every selected row; each row becomes a lookup key and is passed
        // to the page's delete method.
        if (this.tabControlObjects.SelectedTab.Text == ObjectTypes.Synchronizers.ToString())
        {
            if (this.listViewSynchronizers.SelectedItems.Count > 0)
            {
                if (this.ShowConfirmationMessage("Are you sure you want to delete selected items?") != DialogResult.Yes)
                {
                    return;
                }

                // The key is How and Using from cells 1 and 2.
                foreach (System.Windows.Forms.ListViewItem listViewItem in this.listViewSynchronizers.SelectedItems)
                {
                    var how = listViewItem.SubItems[1].Text;
                    var using_ = listViewItem.SubItems[2].Text;

                    var objectRepositorySynchronizer = new ObjectRepositorySynchronizer();

                    objectRepositorySynchronizer.How = how;
                    objectRepositorySynchronizer.Using = using_;

                    this._objectRepositoryPage.DeleteSynchronizer(objectRepositorySynchronizer);
                }

                // The list is rebuilt once after the loop, which also recomputes the duplicate
                // flags.
                this.UpdateListViews();
            }
        }
        else if (this.tabControlObjects.SelectedTab.Text == ObjectTypes.Members.ToString())
        {
            if (this.listViewMembers.SelectedItems.Count > 0)
            {
                if (this.ShowConfirmationMessage("Are you sure you want to delete selected items?") != DialogResult.Yes)
                {
                    return;
                }

                foreach (System.Windows.Forms.ListViewItem listViewItem in this.listViewMembers.SelectedItems)
                {
                    // Only Name is filled in on the lookup object for members; synchronizers use
                    // How and Using, controls use Name, Type, How and Using.
                    var name = listViewItem.SubItems[1].Text;

                    var objectRepositoryMember = new ObjectRepositoryMember();

                    objectRepositoryMember.Name = name;

                    // The page's DeleteMember receives an object with only Name set.
                    this._objectRepositoryPage.DeleteMember(objectRepositoryMember);
                }

                this.UpdateListViews();
            }
        }
        else if (this.tabControlObjects.SelectedTab.Text == ObjectTypes.Controls.ToString())
        {
            if (this.listViewControls.SelectedItems.Count > 0)
            {
                if (this.ShowConfirmationMessage("Are you sure you want to delete selected items?") != DialogResult.Yes)
                {
                    return;
                }

                // Controls are deleted by a key made of cells 1 to 4.
                foreach (System.Windows.Forms.ListViewItem listViewItem in this.listViewControls.SelectedItems)
                {
                    var name = listViewItem.SubItems[1].Text;
                    var type = listViewItem.SubItems[2].Text;
                    var how = listViewItem.SubItems[3].Text;
                    var using_ = listViewItem.SubItems[4].Text;

                    var objectRepositoryControl = new ObjectRepositoryControl();

                    objectRepositoryControl.Name = name;
                    objectRepositoryControl.Type = type;
                    objectRepositoryControl.How = how;
                    objectRepositoryControl.Using = using_;

                    this.listViewControls.SelectedItems.Clear();

                    this._objectRepositoryPage.DeleteControl(objectRepositoryControl);
                }

                // Rebuilt once after all deletions.
                this.UpdateListViews();
            }
        }
    }
    /// <summary>
    /// Up and Down swap two neighbouring entries in the page's own list and then rebuild and
    /// reselect the moved row.
    /// </summary>
    private void ButtonUp_Click(object sender, System.EventArgs e)
    {
        if (this.tabControlObjects.SelectedTab.Text == ObjectTypes.Synchronizers.ToString())
        {
            if (this.listViewSynchronizers.SelectedItems.Count > 0)
            {
                // The list row index equals the index in the page's list because UpdateListViews
                // adds rows in list order. Only the first selected row moves, and nothing moves
                // from the top row.
                int selectedIndex = this.listViewSynchronizers.SelectedItems[0].Index;

                if (selectedIndex > 0)
                {
                    // The key value is read before the swap, because the rebuilt list must be
                    // searched by value to reselect the moved row.
                    string value = this.listViewSynchronizers.Items[selectedIndex].SubItems[2].Text;

                    // Selecting row index 3 swaps page entries 3 and 2, so the item moves one
                    // place up.
                    _objectRepositoryPage.SwapSynchronizers(selectedIndex, selectedIndex - 1);

                    // Reselects by the value read before the swap, which now sits one row higher.
                    this.SelectItem(this.listViewSynchronizers, 2, value);
                }
            }
        }
        else if (this.tabControlObjects.SelectedTab.Text == ObjectTypes.Members.ToString())
        {
            if (this.listViewMembers.SelectedItems.Count > 0)
            {
                int selectedIndex = this.listViewMembers.SelectedItems[0].Index;

                if (selectedIndex > 0)
                {
                    string value = this.listViewMembers.Items[selectedIndex].SubItems[1].Text;

                    // Same pattern for members, with Name in column 1 as the value used to
                    // reselect.
                    _objectRepositoryPage.SwapMembers(selectedIndex, selectedIndex - 1);

                    this.SelectItem(this.listViewMembers, 1, value);
                }
            }
        }
        else if (this.tabControlObjects.SelectedTab.Text == ObjectTypes.Controls.ToString())
        {
            if (this.listViewControls.SelectedItems.Count > 0)
            {
                int selectedIndex = this.listViewControls.SelectedItems[0].Index;

                if (selectedIndex > 0)
                {
                    string value = this.listViewControls.Items[selectedIndex].SubItems[1].Text;

                    // Same pattern for controls, reselected by Name.
                    _objectRepositoryPage.SwapControls(selectedIndex, selectedIndex - 1);

                    this.SelectItem(this.listViewControls, 1, value);
                }
            }
        }
    }
    private void ButtonDown_Click(object sender, System.EventArgs e)
    {
        if (this.tabControlObjects.SelectedTab.Text == ObjectTypes.Synchronizers.ToString())
        {
            if (this.listViewSynchronizers.SelectedItems.Count > 0)
            {
                // Only the first selected row moves.
                int selectedIndex = this.listViewSynchronizers.SelectedItems[0].Index;

                // Nothing moves from the last row.
                if (selectedIndex < this.listViewSynchronizers.Items.Count - 1)
                {
                    string value = this.listViewSynchronizers.Items[selectedIndex].SubItems[2].Text;

                    // With 4 rows, index 3 is the last (Count - 1 = 3) and does not move; index 2
                    // swaps with 3.
                    _objectRepositoryPage.SwapSynchronizers(selectedIndex, selectedIndex + 1);

                    this.SelectItem(this.listViewSynchronizers, 2, value);
                }
            }
        }
        else if (this.tabControlObjects.SelectedTab.Text == ObjectTypes.Members.ToString())
        {
            if (this.listViewMembers.SelectedItems.Count > 0)
            {
                int selectedIndex = this.listViewMembers.SelectedItems[0].Index;

                if (selectedIndex < this.listViewMembers.Items.Count - 1)
                {
                    string value = this.listViewMembers.Items[selectedIndex].SubItems[1].Text;

                    // Members move down the same way, reselected by Name.
                    _objectRepositoryPage.SwapMembers(selectedIndex, selectedIndex + 1);

                    this.SelectItem(this.listViewMembers, 1, value);
                }
            }
        }
        else if (this.tabControlObjects.SelectedTab.Text == ObjectTypes.Controls.ToString())
        {
            if (this.listViewControls.SelectedItems.Count > 0)
            {
                int selectedIndex = this.listViewControls.SelectedItems[0].Index;

                if (selectedIndex < this.listViewControls.Items.Count - 1)
                {
                    string value = this.listViewControls.Items[selectedIndex].SubItems[1].Text;

                    // Controls move down the same way, reselected by Name.
                    _objectRepositoryPage.SwapControls(selectedIndex, selectedIndex + 1);

                    this.SelectItem(this.listViewControls, 1, value);
                }
            }
        }
    }
    /// <summary>
    /// Checks run in this order and only the first failure is reported. The duplicate flags come
    /// from the last UpdateListViews, so they reflect the lists as last drawn.
    /// </summary>
    private bool CheckPage()
    {
        // Stays null until a check fails; the else-if chain stops at the first failure.
        string warningMessage = null;

        // Trimming first means a name of only spaces fails here.
        if (String.IsNullOrWhiteSpace(this.textBoxName.Text.Trim()))
        {
            warningMessage = "Page property 'Name' must be defined...";
        }
        else if (!CodeGeneratorUtilities.IsValidClassName(this.textBoxName.Text.Trim()))
        {
            warningMessage = "Page property 'Name' contains illegal characters...";
        }
        else if (this._duplicateSynchronizer)
        {
            warningMessage = "List of synchronizers contains some naming errors...";
        }
        else if (this._duplicateMember)
        {
            warningMessage = "List of members contains some naming errors...";
        }
        else if (this._duplicateControl)
        {
            warningMessage = "List of controls contains some naming errors...";
        }

        // One warning is shown and the caller is told to stop.
        if (warningMessage != null)
        {
            this.ShowWarningMessage(warningMessage);
            return false;
        }
    
        return true;
    }
    /// <summary>
    /// On a failed check the dialog stays open with all edits in place.
    /// </summary>
    private void ButtonOK_Click(object sender, System.EventArgs e)
    {
        if (!this.CheckPage())
        {
            return;
        }

        // Only when editing: if a page with the typed name is already in the repository, that page
        // is removed after confirmation. When adding, no such check is made here.
        if (!this._add && this._objectRepository.IsPageAdded(this.textBoxName.Text.Trim()))
        {
            if (this.ShowConfirmationMessage("The repository object already exist...\nDo you want to overwrite existing object?") != DialogResult.Yes)
            {
                return;
            }

            // The page with the typed name is removed from the repository before the fields are
            // written back to the page object.
            this._objectRepository.DeletePage(this.textBoxName.Text.Trim());
        }

        // Blank or whitespace-only fields are stored as null, never as an empty string. The values
        // are trimmed first.
        this._objectRepositoryPage.Name = this.textBoxName.Text.Trim();

        if (String.IsNullOrWhiteSpace(this._objectRepositoryPage.Name))
        {
            this._objectRepositoryPage.Name = null;
        }

        this._objectRepositoryPage.Title = this.textBoxTitle.Text.Trim();

        if (String.IsNullOrWhiteSpace(this._objectRepositoryPage.Title))
        {
            this._objectRepositoryPage.Title = null;
        }

        this._objectRepositoryPage.Url = this.textBoxUrl.Text.Trim();

        if (String.IsNullOrWhiteSpace(this._objectRepositoryPage.Url))
        {
            this._objectRepositoryPage.Url = null;
        }

        this._objectRepositoryPage.Base = this.textBoxBase.Text.Trim();

        if (String.IsNullOrWhiteSpace(this._objectRepositoryPage.Base))
        {
            this._objectRepositoryPage.Base = null;
        }

        // Model is a checkbox and is copied as it is.
        this._objectRepositoryPage.Model = this.checkBoxModel.Checked;

        // Set before Close so that the caller's ShowDialog returns OK.
        this.DialogResult = DialogResult.OK;

        this.Close();
    }
    /// <summary>
    /// Clearing the selection first removes browser highlights before the dialog closes.
    /// </summary>
    private void ButtonCancel_Click(System.Object sender, System.EventArgs e)
    {
        this.listViewControls.SelectedItems.Clear();
        this.Close();
    }
    /// <summary>
    /// The chosen page name goes into the read-only Base box.
    /// </summary>
    private void ButtonBaseObject_Click(System.Object sender, System.EventArgs e)
    {
        var pageSelectorDialog = new PageSelectorDialog(this._objectRepository, this.TopMost);

        if (pageSelectorDialog.ShowDialog() == DialogResult.OK)
        {
            // Only the text box changes here; the page's Base is written by OK, Preview or Scan.
            this.textBoxBase.Text = pageSelectorDialog.PageName;
        }
    }
    private void ButtonScan_Click(System.Object sender, System.EventArgs e)
    {  
        // The options dialog receives _add, so it can act differently for a new page.
        var enrollerOptionsDialog = new EnrollerOptionsDialog(this._configuration, this._objectRepositoryPage, this._add);

        if (enrollerOptionsDialog.ShowDialog() == DialogResult.OK)
        {
            // The wait cursor stays until the list refresh at the end of this branch.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // The enroller works on the page object, so the unsaved form values are copied into it
            // first; the raw text is used here, without the trimming and null mapping applied by
            // OK.
            this._objectRepositoryPage.Name = this.textBoxName.Text;
            this._objectRepositoryPage.Title = this.textBoxTitle.Text;
            this._objectRepositoryPage.Url = this.textBoxUrl.Text;
            this._objectRepositoryPage.Base = this.textBoxBase.Text;
            this._objectRepositoryPage.Model = this.checkBoxModel.Checked;

            // The options from the enroller dialog are written onto the object returned by Copy,
            // not onto _configuration itself.
            var configuration = _configuration.Copy();

            // Each enroller option from the dialog is copied onto the configuration copy that the
            // Enroller is built with.
            configuration.Enroller.NameLocator = enrollerOptionsDialog.ControlNameLocator;
            
            configuration.Enroller.IncludeControlsLocator = enrollerOptionsDialog.IncludeControlsLocator;
            configuration.Enroller.ExcludeControlsLocator = enrollerOptionsDialog.ExcludeControlsLocator;
            configuration.Enroller.PrependControlsLocator = enrollerOptionsDialog.PrependControlsLocator;
            configuration.Enroller.MergeExistingControls = enrollerOptionsDialog.MergeControls;
            configuration.Enroller.AppendNameSynchronizer = enrollerOptionsDialog.AppendSelector;

            // The enroller reads the page through the driver of the running browser.
            Enroller enroller = new Enroller(configuration, _webController.GetDriver());

            // Enrolling changes the page object, including its control list and possibly its name.
            enroller.EnrollPage(_objectRepositoryPage);

            // Only while adding: if enrolling changed the page name, the user chooses. Any answer
            // but Yes puts back the name that was in the text box.
            if (this._add && this.textBoxName.Text != this._objectRepositoryPage.Name) 
            {
                if (this.ShowQuestionMessage("Do you want to update the name of this existing page?") != DialogResult.Yes)
                {
                    // Puts the name from the text box back on the page.
                    this._objectRepositoryPage.Name = this.textBoxName.Text;
                }
            }

            // The form is refilled from the page, which now holds whatever the enroller set.
            this.textBoxName.Text = this._objectRepositoryPage.Name;
            this.textBoxTitle.Text = this._objectRepositoryPage.Title;
            this.textBoxUrl.Text = this._objectRepositoryPage.Url;
            this.textBoxBase.Text = this._objectRepositoryPage.Base;
            this.checkBoxModel.Checked = this._objectRepositoryPage.Model;

            // Rebuilding shows the enrolled controls with fresh counts and recomputes the
            // duplicate flags.
            this.UpdateListViews();

            // Switches to the Controls tab, since that list is the one a scan fills.
            this.tabControlObjects.SelectTab(this.tabPageControls);

            // Cursor goes back to normal only after the list is rebuilt.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
    }
    /// <summary>
    /// Counts how often each How plus Using pair occurs; the two strings are joined without a
    /// separator, e.g. css and "#login" give "css#login".
    /// </summary>
    private static Dictionary<string, int> GetSynchronizerKeysAndValues(List<ObjectRepositorySynchronizer> items)
    {
        var keysAndValues = new Dictionary<string, int>();

        foreach (var item in items)
        {
            var key = item.How + item.Using;

            // The first occurrence of a key stores 1 and each later one adds 1, so two rows with
            // css and "#a" give 2.
            if (keysAndValues.ContainsKey(key))
            {
                keysAndValues[key] = keysAndValues[key] + 1;
            }
            else
            {
                keysAndValues.Add(key, 1);
            }
        }

        return keysAndValues;
    }
    /// <summary>
    /// Counts occurrences of each member name, e.g. A, B, A gives A: 2, B: 1. Name must not be
    /// null, since Dictionary rejects a null key.
    /// </summary>
    private static Dictionary<string, int> GetMemberKeysAndValues(List<ObjectRepositoryMember> items)
    {
        var keysAndValues = new Dictionary<string, int>();

        foreach (var item in items)
        {
            // The key is Name alone; Page is not part of it.
            var key = item.Name;

            if (keysAndValues.ContainsKey(key))
            {
                keysAndValues[key] = keysAndValues[key] + 1;
            }
            else
            {
                keysAndValues.Add(key, 1);
            }
        }

        return keysAndValues;
    }
    /// <summary>
    /// Same counting by control name as for members, with the same rule that Name must not be null.
    /// </summary>
    private static Dictionary<string, int> GetControlKeysAndValues(List<ObjectRepositoryControl> items)
    {
        var keysAndValues = new Dictionary<string, int>();

        foreach (var item in items)
        {
            // The key is Name alone, so two controls with the same name but different locators
            // still count as repeats.
            var key = item.Name;

            if (keysAndValues.ContainsKey(key))
            {
                keysAndValues[key] = keysAndValues[key] + 1;
            }
            else
            {
                keysAndValues.Add(key, 1);
            }
        }

        return keysAndValues;
    }
    /// <summary>
    /// Rebuilds all three lists from the page and recomputes the three duplicate flags. Numbering
    /// in column 0 starts at 1 for each list.
    /// </summary>
    private void UpdateListViews()
    {
        // Row numbers restart at 1 for each list and are positions, not values stored on the page.
        var index = 1;

        this.listViewSynchronizers.Items.Clear();

        // Reset before counting, so a list with no repeats left clears an earlier warning.
        _duplicateSynchronizer = false;

        // Counts are taken once per rebuild, before any row is made.
        var synchronizerKeysAndValues = GetSynchronizerKeysAndValues(this._objectRepositoryPage.Synchronizers);

        foreach (var item in this._objectRepositoryPage.Synchronizers)
        {
            var listViewItem = new System.Windows.Forms.ListViewItem(index.ToString());
            
            listViewItem.SubItems.Add(item.How);

            // Duplicates are flagged from counts taken over the whole list first, so every
            // occurrence is marked, not just the second. The flag stays set if any row matches and
            // is read by CheckPage.
            if (synchronizerKeysAndValues.ContainsKey(item.How + item.Using) && synchronizerKeysAndValues[item.How + item.Using] > 1)
            {
                _duplicateSynchronizer = true;

                // Only the How cell is coloured, although the key is How plus Using.
                listViewItem.SubItems[1].BackColor = Color.Orange;
                // Must be false for a single cell's BackColor to show; otherwise the row's own
                // style covers every cell.
                listViewItem.UseItemStyleForSubItems = false;
            }

            // Using goes in cell 2, where Edit, Delete and Up/Down read it.
            listViewItem.SubItems.Add(item.Using);

            this.listViewSynchronizers.Items.Add(listViewItem);

            index++;
        }

        // Each column is sized to its header.
        this.listViewSynchronizers.AutoResizeColumn(0, System.Windows.Forms.ColumnHeaderAutoResizeStyle.HeaderSize);
        this.listViewSynchronizers.AutoResizeColumn(1, System.Windows.Forms.ColumnHeaderAutoResizeStyle.HeaderSize);
        this.listViewSynchronizers.AutoResizeColumn(2, System.Windows.Forms.ColumnHeaderAutoResizeStyle.HeaderSize);

        index = 1;

        this.listViewMembers.Items.Clear();

        _duplicateMember = false;

        // Members are counted by Name, the value shown in cell 1.
        var memberKeysAndValues = GetMemberKeysAndValues(this._objectRepositoryPage.Members);

        foreach (var item in this._objectRepositoryPage.Members)
        {
            var listViewItem = new System.Windows.Forms.ListViewItem(index.ToString());

            listViewItem.SubItems.Add(item.Name);

            // Every member whose name occurs more than once is coloured orange and sets the flag.
            if (memberKeysAndValues.ContainsKey(item.Name) && memberKeysAndValues[item.Name] > 1)
            {
                _duplicateMember = true;

                listViewItem.SubItems[1].BackColor = Color.Orange;
                listViewItem.UseItemStyleForSubItems = false;
            }

            // Page goes in cell 2, which Edit reads when building its lookup key.
            listViewItem.SubItems.Add(item.Page);

            this.listViewMembers.Items.Add(listViewItem);

            index++;
        }

        this.listViewMembers.AutoResizeColumn(0, System.Windows.Forms.ColumnHeaderAutoResizeStyle.HeaderSize);
        this.listViewMembers.AutoResizeColumn(1, System.Windows.Forms.ColumnHeaderAutoResizeStyle.HeaderSize);
        this.listViewMembers.AutoResizeColumn(2, System.Windows.Forms.ColumnHeaderAutoResizeStyle.HeaderSize);

        index = 1;

        this.listViewControls.Items.Clear();

        this._duplicateControl = false;

        // Controls are counted by Name.
        var controlKeysAndValues = GetControlKeysAndValues(this._objectRepositoryPage.Controls);

        foreach (var item in this._objectRepositoryPage.Controls)
        {
            var listViewItem = new System.Windows.Forms.ListViewItem(index.ToString());

            listViewItem.SubItems.Add(item.Name);

            // Every control whose name occurs more than once is coloured orange and sets the flag.
            if (controlKeysAndValues.ContainsKey(item.Name) && controlKeysAndValues[item.Name] > 1)
            {
                _duplicateControl = true;
  
                listViewItem.SubItems[1].BackColor = Color.Orange;
                listViewItem.UseItemStyleForSubItems = false;
            }
            
            // Cells 2 to 5 hold Type, How, Using and Target, the order that ItemSelectionChanged
            // and the handlers read.
            listViewItem.SubItems.Add(item.Type);
            listViewItem.SubItems.Add(item.How);
            listViewItem.SubItems.Add(item.Using);
            listViewItem.SubItems.Add(item.Target);

            // The Count column exists only when the controller was initialized at construction, so
            // this cell is always at index 6. If the count lookup throws, the row is added without
            // a Count cell and gets no yellow mark.
            if (this._initialized)
            {
                try
                {
                    // Queries the browser once per control on every rebuild, so a rebuild reaches
                    // the browser as many times as there are controls.
                    var count = this._webController.GetNumberOfElements(item.Type, item.How, item.Using);
                    
                    listViewItem.SubItems.Add(count.ToString());

                    // Yellow marks a locator that does not resolve to exactly one element: zero or
                    // several matches.
                    if (count != 1)
                    {
                        // Cell 6 is the Count cell added just above.
                        listViewItem.SubItems[6].BackColor = Color.Yellow;
                        listViewItem.UseItemStyleForSubItems = false;
                    }
                }
                catch {}
            }
            
            this.listViewControls.Items.Add(listViewItem);

            index++;
        }

        // The row-number column is sized to its header.
        this.listViewControls.AutoResizeColumn(0, System.Windows.Forms.ColumnHeaderAutoResizeStyle.HeaderSize);

        // With a live browser, column 1 keeps its set width and column 4 is shrunk afterwards to
        // fit; without one, column 1 is sized to its header.
        if (!this._initialized) 
        {
            this.listViewControls.AutoResizeColumn(1, System.Windows.Forms.ColumnHeaderAutoResizeStyle.HeaderSize);
        }
        
        this.listViewControls.AutoResizeColumn(2, System.Windows.Forms.ColumnHeaderAutoResizeStyle.HeaderSize);
        this.listViewControls.AutoResizeColumn(3, System.Windows.Forms.ColumnHeaderAutoResizeStyle.HeaderSize);
        this.listViewControls.AutoResizeColumn(4, System.Windows.Forms.ColumnHeaderAutoResizeStyle.HeaderSize);
        this.listViewControls.AutoResizeColumn(5, System.Windows.Forms.ColumnHeaderAutoResizeStyle.HeaderSize);
        
        if (this._initialized)
        {
            this.listViewControls.AutoResizeColumn(6, System.Windows.Forms.ColumnHeaderAutoResizeStyle.HeaderSize);
        
            // Column 4, Using, gives up the width when the columns together are wider than the
            // list.
            ResizeListViewColumns(listViewControls, 4);
        }
    }
    /// <summary>
    /// Narrows one column so the columns fit inside the list, keeping 26 pixels back from its
    /// width. With a 710-pixel list the limit is 684; if the columns add up to 800, columnToResize
    /// loses 116 pixels. Nothing happens when they already fit.
    /// </summary>
    private static void ResizeListViewColumns(System.Windows.Forms.ListView listView, int columnToResize)
    {
        var width = listView.Width - 26;
    
        int columnsCount = listView.Columns.Count;
        
        var columnsWidth = 0;
    
        for (int columnIndex = 0; columnIndex < columnsCount; columnIndex++)
        {
            columnsWidth += listView.Columns[columnIndex].Width;
        }
        
        if (columnsWidth > width)
        {   
            // The whole excess comes off one column; the others keep their widths.
            listView.Columns[columnToResize].Width = listView.Columns[columnToResize].Width - (columnsWidth - width);
        }   
    }
    /// <summary>
    /// Reads Type, How and Using from columns 2 to 4 of the changed row and highlights matching
    /// elements on select, removing the highlight on deselect. Does nothing without an initialized
    /// controller.
    /// </summary>
    private void ListViewControls_ItemSelectionChanged(System.Object sender, System.Windows.Forms.ListViewItemSelectionChangedEventArgs e)
    {
        // Asks the controller directly instead of using _initialized, so highlighting stops once
        // the controller is no longer initialized.
        if (!this._webController.IsInitialized())
        {
            return;
        }

        // Type, How and Using are read from cells 2, 3 and 4, the order set in Load and
        // UpdateListViews.
        var type = e.Item.SubItems[2].Text;
        var how = e.Item.SubItems[3].Text;
        var using_ = e.Item.SubItems[4].Text;

        if (e.IsSelected)
        {
            // Highlighting applies to whatever the locator matches, so a row with a Count other
            // than 1 highlights zero or several elements.
            this._webController.HighlightElements(type, how, using_);
        }
        else
        {
            this._webController.UnHighlightElements(type, how, using_);
        }
    }
    /// <summary>
    /// Validates like OK but keeps the dialog open and shows generated code for the current page.
    /// </summary>
    private void ButtonPreview_Click(System.Object sender, System.EventArgs e)
    {
        if (!this.CheckPage())
        {
            return;
        }

        // Code is generated by page name from the repository, so any stored page with the typed
        // name is replaced by the page being edited before the generator runs.
        if (this._objectRepository.IsPageAdded(this.textBoxName.Text.Trim()))
        {
            this._objectRepository.DeletePage(this.textBoxName.Text.Trim());
        }

        // The same trim-and-null rule as OK is applied to all four text fields, in a different
        // order.
        this._objectRepositoryPage.Name = this.textBoxName.Text.Trim();
        this._objectRepositoryPage.Base = this.textBoxBase.Text.Trim();
        this._objectRepositoryPage.Model = this.checkBoxModel.Checked;

        if (String.IsNullOrWhiteSpace(this._objectRepositoryPage.Name))
        {
            this._objectRepositoryPage.Name = null;
        }

        if (String.IsNullOrWhiteSpace(this._objectRepositoryPage.Base))
        {
            this._objectRepositoryPage.Base = null;
        }

        this._objectRepositoryPage.Title = this.textBoxTitle.Text.Trim();
        this._objectRepositoryPage.Url = this.textBoxUrl.Text.Trim();

        if (String.IsNullOrWhiteSpace(this._objectRepositoryPage.Title))
        {
            this._objectRepositoryPage.Title = null;
        }

        if (String.IsNullOrWhiteSpace(this._objectRepositoryPage.Url))
        {
            this._objectRepositoryPage.Url = null;
        }

        // After a Preview the repository holds this page under its name, even if the dialog is
        // later cancelled.
        this._objectRepository.AddPage(this._objectRepositoryPage);
        
        // Every generator call below uses this name, so the page must already be in the
        // repository.
        var objectRepositoryPageName = this._objectRepositoryPage.Name;

        // The generator is chosen from the configuration and reads the repository that now holds
        // this page.
        var codeGenerator = CodeGeneratorLoaders.GetCodeGenerator(_configuration, _objectRepository);

        var codeGeneratorPagePreview = codeGenerator.GeneratePagePreview(objectRepositoryPageName);
        var codeGeneratorTestPreview = codeGenerator.GenerateTestPreview(objectRepositoryPageName);
        var codeGeneratorModelPreview = codeGenerator.GenerateModelPreview(objectRepositoryPageName);
        var codeGeneratorFactoryPreview = codeGenerator.GenerateFactoryPreview(objectRepositoryPageName);

        // The preview dialog gets this dialog's TopMost setting.
        var codePreviewDialog = new CodePreviewDialog(this.TopMost);
        
        if (codeGeneratorPagePreview != null)
        {
            // The page and model previews are added under the same title; each report is added
            // only when its generator returned something.
            codePreviewDialog.AddReport(objectRepositoryPageName, _configuration.CodeGenerator.CodingLanguage, codeGeneratorPagePreview);
        }

        if (codeGeneratorTestPreview != null)
        {
            // For a page named HomePage the report titles are HomePage, HomePageTests, HomePage
            // again for the model, and HomePageModelFactory.
            codePreviewDialog.AddReport(objectRepositoryPageName + "Tests", _configuration.CodeGenerator.CodingLanguage, codeGeneratorTestPreview);
        }

        if (codeGeneratorModelPreview != null)
        {
            codePreviewDialog.AddReport(objectRepositoryPageName, _configuration.CodeGenerator.CodingLanguage, codeGeneratorModelPreview);
        }

        if (codeGeneratorFactoryPreview != null)
        {
            codePreviewDialog.AddReport(objectRepositoryPageName + "ModelFactory", _configuration.CodeGenerator.CodingLanguage, codeGeneratorFactoryPreview);
        }
        
        // Shown modally; its result is not used.
        codePreviewDialog.ShowDialog();
    }
    /// <summary>
    /// Ctrl+A selects every row, which raises a highlight for each. Ctrl+C and Delete go to the
    /// Copy and Delete handlers, which act on the tab currently shown rather than on the sender.
    /// </summary>
    private void ListViewControls_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
        if (e.Control && e.KeyCode == Keys.A)
        {
            foreach (System.Windows.Forms.ListViewItem item in this.listViewControls.Items)
            {
                item.Selected = true;
            }

            e.Handled = true;
        }

        // Ctrl+C goes through the same Copy handler as the button.
        if (e.Control && e.KeyCode == Keys.C)
        {
            this.ButtonCopy_Click(sender, e);
            e.Handled = true;
        }
        
        // KeyCode leaves out modifiers, so Delete also acts when it is pressed with Shift or Ctrl.
        if (e.KeyCode == Keys.Delete)
        {
            this.ButtonDelete_Click(sender, e);
            e.Handled = true;
        }
    }
    /// <summary>
    /// Ctrl+A selects every synchronizer row; no selection handler is attached to this list, so
    /// nothing is highlighted.
    /// </summary>
    private void ListViewSynchronizers_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
        if (e.Control && e.KeyCode == Keys.A)
        {
            foreach (System.Windows.Forms.ListViewItem item in this.listViewSynchronizers.Items)
            {
                item.Selected = true;
            }

            e.Handled = true;
        }

        // For synchronizers the Copy handler only shows a warning.
        if (e.Control && e.KeyCode == Keys.C)
        {
            this.ButtonCopy_Click(sender, e);
            e.Handled = true;
        }
        
        if (e.KeyCode == Keys.Delete)
        {
            this.ButtonDelete_Click(sender, e);
            e.Handled = true;
        }
    }
    /// <summary>
    /// Members get the same shortcuts; Ctrl+C here leads to the member warning in the Copy handler.
    /// </summary>
    private void ListViewMembers_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
        if (e.Control && e.KeyCode == Keys.A)
        {
            foreach (System.Windows.Forms.ListViewItem item in this.listViewMembers.Items)
            {
                item.Selected = true;
            }

            e.Handled = true;
        }

        if (e.Control && e.KeyCode == Keys.C)
        {
            this.ButtonCopy_Click(sender, e);
            e.Handled = true;
        }

        if (e.KeyCode == Keys.Delete)
        {
            this.ButtonDelete_Click(sender, e);
            e.Handled = true;
        }
    }
    /// <summary>
    /// Disposes the components container when it exists, then lets the base class release the form
    /// and its controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }
    /// <summary>
    /// Builds and lays out the controls. panelContent is added first so it fills the space left by
    /// the top properties panel and the bottom footer. The Left-docked buttons end up with Add
    /// leftmost and Down rightmost of the group. The Preview button is created with Visible false,
    /// the Base box is read-only, Cancel also sets DialogResult Cancel, and the tab texts must
    /// match the ObjectTypes names that the handlers compare.
    /// </summary>
    private void InitializeComponent()
    {
        this.buttonOK = new System.Windows.Forms.Button();
        this.buttonCancel = new System.Windows.Forms.Button();
        this.panelFooter = new System.Windows.Forms.Panel();
        this.buttonPreview = new System.Windows.Forms.Button();
        this.panelProperties = new System.Windows.Forms.Panel();
        this.groupBoxProperties = new System.Windows.Forms.GroupBox();
        this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
        this.textBoxName = new System.Windows.Forms.TextBox();
        this.checkBoxModel = new System.Windows.Forms.CheckBox();
        this.textBoxTitle = new System.Windows.Forms.TextBox();
        this.labelBase = new System.Windows.Forms.Label();
        this.buttonBrowseBaseObject = new System.Windows.Forms.Button();
        this.labelUrl = new System.Windows.Forms.Label();
        this.textBoxUrl = new System.Windows.Forms.TextBox();
        this.textBoxBase = new System.Windows.Forms.TextBox();
        this.labelName = new System.Windows.Forms.Label();
        this.labelTitle = new System.Windows.Forms.Label();
        this.panelContent = new System.Windows.Forms.Panel();
        this.groupBoxObjects = new System.Windows.Forms.GroupBox();
        this.tabControlObjects = new System.Windows.Forms.TabControl();
        this.tabPageSynchronizers = new System.Windows.Forms.TabPage();
        this.listViewSynchronizers = new System.Windows.Forms.ListView();
        this.tabPageMembers = new System.Windows.Forms.TabPage();
        this.listViewMembers = new System.Windows.Forms.ListView();
        this.tabPageControls = new System.Windows.Forms.TabPage();
        this.listViewControls = new System.Windows.Forms.ListView();
        this.panelControl = new System.Windows.Forms.Panel();
        this.buttonDown = new System.Windows.Forms.Button();
        this.buttonUp = new System.Windows.Forms.Button();
        this.panelSpace = new System.Windows.Forms.Panel();
        this.buttonDelete = new System.Windows.Forms.Button();
        this.buttonCopy = new System.Windows.Forms.Button();
        this.buttonEdit = new System.Windows.Forms.Button();
        this.buttonAdd = new System.Windows.Forms.Button();
        this.buttonScan = new System.Windows.Forms.Button();
        this.panelFooter.SuspendLayout();
        this.panelProperties.SuspendLayout();
        this.groupBoxProperties.SuspendLayout();
        this.tableLayoutPanel.SuspendLayout();
        this.panelContent.SuspendLayout();
        this.groupBoxObjects.SuspendLayout();
        this.tabControlObjects.SuspendLayout();
        this.tabPageSynchronizers.SuspendLayout();
        this.tabPageMembers.SuspendLayout();
        this.tabPageControls.SuspendLayout();
        this.panelControl.SuspendLayout();
        this.SuspendLayout();

        this.buttonOK.Dock = System.Windows.Forms.DockStyle.Right;
        this.buttonOK.Location = new System.Drawing.Point(582, 0);
        this.buttonOK.Name = "buttonOK";
        this.buttonOK.Size = new System.Drawing.Size(94, 29);
        this.buttonOK.TabIndex = 20;
        this.buttonOK.Text = "OK";
        this.buttonOK.UseVisualStyleBackColor = true;
        this.buttonOK.Click += new System.EventHandler(this.ButtonOK_Click);

        this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
        this.buttonCancel.Location = new System.Drawing.Point(676, 0);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Size = new System.Drawing.Size(94, 29);
        this.buttonCancel.TabIndex = 21;
        this.buttonCancel.Text = "Cancel";
        this.buttonCancel.UseVisualStyleBackColor = true;
        this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);

        this.panelFooter.Controls.Add(this.buttonPreview);
        this.panelFooter.Controls.Add(this.buttonOK);
        this.panelFooter.Controls.Add(this.buttonCancel);
        this.panelFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panelFooter.Location = new System.Drawing.Point(0, 566);
        this.panelFooter.Name = "panelFooter";
        this.panelFooter.Padding = new System.Windows.Forms.Padding(12, 0, 12, 12);
        this.panelFooter.Size = new System.Drawing.Size(782, 41);
        this.panelFooter.TabIndex = 1;

        this.buttonPreview.Dock = System.Windows.Forms.DockStyle.Right;
        this.buttonPreview.Location = new System.Drawing.Point(488, 0);
        this.buttonPreview.Name = "buttonPreview";
        this.buttonPreview.Size = new System.Drawing.Size(94, 29);
        this.buttonPreview.TabIndex = 22;
        this.buttonPreview.Text = "Preview";
        this.buttonPreview.UseVisualStyleBackColor = true;
        this.buttonPreview.Visible = false;
        this.buttonPreview.Click += new System.EventHandler(this.ButtonPreview_Click);

        this.panelProperties.Controls.Add(this.groupBoxProperties);
        this.panelProperties.Dock = System.Windows.Forms.DockStyle.Top;
        this.panelProperties.Location = new System.Drawing.Point(0, 0);
        this.panelProperties.Name = "panelProperties";
        this.panelProperties.Padding = new System.Windows.Forms.Padding(12, 12, 12, 6);
        this.panelProperties.Size = new System.Drawing.Size(782, 236);
        this.panelProperties.TabIndex = 2;

        this.groupBoxProperties.Controls.Add(this.tableLayoutPanel);
        this.groupBoxProperties.Dock = System.Windows.Forms.DockStyle.Fill;
        this.groupBoxProperties.Location = new System.Drawing.Point(12, 12);
        this.groupBoxProperties.Name = "groupBoxProperties";
        this.groupBoxProperties.Padding = new System.Windows.Forms.Padding(32, 16, 32, 12);
        this.groupBoxProperties.Size = new System.Drawing.Size(758, 218);
        this.groupBoxProperties.TabIndex = 0;
        this.groupBoxProperties.TabStop = false;
        this.groupBoxProperties.Text = "Properties";

        this.tableLayoutPanel.ColumnCount = 3;
        this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
        this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 44F));
        this.tableLayoutPanel.Controls.Add(this.textBoxName, 1, 0);
        this.tableLayoutPanel.Controls.Add(this.checkBoxModel, 1, 5);
        this.tableLayoutPanel.Controls.Add(this.textBoxTitle, 1, 1);
        this.tableLayoutPanel.Controls.Add(this.labelBase, 0, 3);
        this.tableLayoutPanel.Controls.Add(this.buttonBrowseBaseObject, 2, 3);
        this.tableLayoutPanel.Controls.Add(this.labelUrl, 0, 2);
        this.tableLayoutPanel.Controls.Add(this.textBoxUrl, 1, 2);
        this.tableLayoutPanel.Controls.Add(this.textBoxBase, 1, 3);
        this.tableLayoutPanel.Controls.Add(this.labelName, 0, 0);
        this.tableLayoutPanel.Controls.Add(this.labelTitle, 0, 1);
        this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanel.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
        this.tableLayoutPanel.Location = new System.Drawing.Point(32, 36);
        this.tableLayoutPanel.Name = "tableLayoutPanel";
        this.tableLayoutPanel.RowCount = 6;
        this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
        this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
        this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
        this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
        this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 4F));
        this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
        this.tableLayoutPanel.Size = new System.Drawing.Size(694, 170);
        this.tableLayoutPanel.TabIndex = 14;

        this.tableLayoutPanel.SetColumnSpan(this.textBoxName, 2);
        this.textBoxName.Dock = System.Windows.Forms.DockStyle.Fill;
        this.textBoxName.Location = new System.Drawing.Point(123, 3);
        this.textBoxName.Name = "textBoxName";
        this.textBoxName.PlaceholderText = "HomePage";
        this.textBoxName.Size = new System.Drawing.Size(568, 27);
        this.textBoxName.TabIndex = 2;

        this.checkBoxModel.AutoSize = true;
        this.checkBoxModel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.checkBoxModel.Location = new System.Drawing.Point(123, 139);
        this.checkBoxModel.Name = "checkBoxModel";
        this.checkBoxModel.Size = new System.Drawing.Size(524, 28);
        this.checkBoxModel.TabIndex = 13;
        this.checkBoxModel.Text = "Include FillForm Model && Factory classes in Code Generation...";
        this.checkBoxModel.UseVisualStyleBackColor = true;

        this.tableLayoutPanel.SetColumnSpan(this.textBoxTitle, 2);
        this.textBoxTitle.Dock = System.Windows.Forms.DockStyle.Fill;
        this.textBoxTitle.Location = new System.Drawing.Point(123, 36);
        this.textBoxTitle.Name = "textBoxTitle";
        this.textBoxTitle.Size = new System.Drawing.Size(568, 27);
        this.textBoxTitle.TabIndex = 4;

        this.labelBase.AutoSize = true;
        this.labelBase.Location = new System.Drawing.Point(3, 105);
        this.labelBase.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
        this.labelBase.Name = "labelBase";
        this.labelBase.Size = new System.Drawing.Size(40, 20);
        this.labelBase.TabIndex = 7;
        this.labelBase.Text = "Base";

        this.buttonBrowseBaseObject.Dock = System.Windows.Forms.DockStyle.Fill;
        this.buttonBrowseBaseObject.Location = new System.Drawing.Point(653, 102);
        this.buttonBrowseBaseObject.Name = "buttonBrowseBaseObject";
        this.buttonBrowseBaseObject.Size = new System.Drawing.Size(38, 27);
        this.buttonBrowseBaseObject.TabIndex = 9;
        this.buttonBrowseBaseObject.Text = "...";
        this.buttonBrowseBaseObject.UseVisualStyleBackColor = true;
        this.buttonBrowseBaseObject.Click += new System.EventHandler(this.ButtonBaseObject_Click);

        this.labelUrl.AutoSize = true;
        this.labelUrl.Location = new System.Drawing.Point(3, 72);
        this.labelUrl.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
        this.labelUrl.Name = "labelUrl";
        this.labelUrl.Size = new System.Drawing.Size(35, 20);
        this.labelUrl.TabIndex = 5;
        this.labelUrl.Text = "URL";

        this.tableLayoutPanel.SetColumnSpan(this.textBoxUrl, 2);
        this.textBoxUrl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.textBoxUrl.Location = new System.Drawing.Point(123, 69);
        this.textBoxUrl.Name = "textBoxUrl";
        this.textBoxUrl.Size = new System.Drawing.Size(568, 27);
        this.textBoxUrl.TabIndex = 6;

        this.textBoxBase.Dock = System.Windows.Forms.DockStyle.Fill;
        this.textBoxBase.Location = new System.Drawing.Point(123, 102);
        this.textBoxBase.Name = "textBoxBase";
        this.textBoxBase.PlaceholderText = "BasePage";
        this.textBoxBase.ReadOnly = true;
        this.textBoxBase.Size = new System.Drawing.Size(524, 27);
        this.textBoxBase.TabIndex = 8;

        this.labelName.AutoSize = true;
        this.labelName.Location = new System.Drawing.Point(3, 6);
        this.labelName.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
        this.labelName.Name = "labelName";
        this.labelName.Size = new System.Drawing.Size(49, 20);
        this.labelName.TabIndex = 1;
        this.labelName.Text = "Name";

        this.labelTitle.AutoSize = true;
        this.labelTitle.Location = new System.Drawing.Point(3, 39);
        this.labelTitle.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
        this.labelTitle.Name = "labelTitle";
        this.labelTitle.Size = new System.Drawing.Size(38, 20);
        this.labelTitle.TabIndex = 3;
        this.labelTitle.Text = "Title";

        this.panelContent.Controls.Add(this.groupBoxObjects);
        this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panelContent.Location = new System.Drawing.Point(0, 236);
        this.panelContent.Name = "panelContent";
        this.panelContent.Padding = new System.Windows.Forms.Padding(12, 6, 12, 12);
        this.panelContent.Size = new System.Drawing.Size(782, 330);
        this.panelContent.TabIndex = 3;

        this.groupBoxObjects.Controls.Add(this.tabControlObjects);
        this.groupBoxObjects.Controls.Add(this.panelControl);
        this.groupBoxObjects.Dock = System.Windows.Forms.DockStyle.Fill;
        this.groupBoxObjects.Location = new System.Drawing.Point(12, 6);
        this.groupBoxObjects.Name = "groupBoxObjects";
        this.groupBoxObjects.Padding = new System.Windows.Forms.Padding(12);
        this.groupBoxObjects.Size = new System.Drawing.Size(758, 312);
        this.groupBoxObjects.TabIndex = 13;
        this.groupBoxObjects.TabStop = false;
        this.groupBoxObjects.Text = "Objects";

        this.tabControlObjects.Controls.Add(this.tabPageSynchronizers);
        this.tabControlObjects.Controls.Add(this.tabPageMembers);
        this.tabControlObjects.Controls.Add(this.tabPageControls);
        this.tabControlObjects.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tabControlObjects.Location = new System.Drawing.Point(12, 32);
        this.tabControlObjects.Name = "tabControlObjects";
        this.tabControlObjects.SelectedIndex = 2;
        this.tabControlObjects.Size = new System.Drawing.Size(734, 227);
        this.tabControlObjects.TabIndex = 14;

        this.tabPageSynchronizers.Controls.Add(this.listViewSynchronizers);
        this.tabPageSynchronizers.Location = new System.Drawing.Point(4, 29);
        this.tabPageSynchronizers.Name = "tabPageSynchronizers";
        this.tabPageSynchronizers.Padding = new System.Windows.Forms.Padding(8);
        this.tabPageSynchronizers.Size = new System.Drawing.Size(726, 194);
        this.tabPageSynchronizers.TabIndex = 0;
        this.tabPageSynchronizers.Text = "Synchronizers";
        this.tabPageSynchronizers.UseVisualStyleBackColor = true;

        this.listViewSynchronizers.Dock = System.Windows.Forms.DockStyle.Fill;
        this.listViewSynchronizers.FullRowSelect = true;
        this.listViewSynchronizers.Location = new System.Drawing.Point(8, 8);
        this.listViewSynchronizers.Name = "listViewSynchronizers";
        this.listViewSynchronizers.Size = new System.Drawing.Size(710, 178);
        this.listViewSynchronizers.TabIndex = 0;
        this.listViewSynchronizers.UseCompatibleStateImageBehavior = false;
        this.listViewSynchronizers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListViewSynchronizers_KeyDown);
        this.listViewSynchronizers.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ListViewSynchronizers_MouseDoubleClick);

        this.tabPageMembers.Controls.Add(this.listViewMembers);
        this.tabPageMembers.Location = new System.Drawing.Point(4, 29);
        this.tabPageMembers.Name = "tabPageMembers";
        this.tabPageMembers.Padding = new System.Windows.Forms.Padding(8);
        this.tabPageMembers.Size = new System.Drawing.Size(726, 192);
        this.tabPageMembers.TabIndex = 1;
        this.tabPageMembers.Text = "Members";
        this.tabPageMembers.UseVisualStyleBackColor = true;

        this.listViewMembers.Dock = System.Windows.Forms.DockStyle.Fill;
        this.listViewMembers.FullRowSelect = true;
        this.listViewMembers.Location = new System.Drawing.Point(8, 8);
        this.listViewMembers.Name = "listViewMembers";
        this.listViewMembers.Size = new System.Drawing.Size(710, 176);
        this.listViewMembers.TabIndex = 0;
        this.listViewMembers.UseCompatibleStateImageBehavior = false;
        this.listViewMembers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListViewMembers_KeyDown);
        this.listViewMembers.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ListViewMembers_MouseDoubleClick);

        this.tabPageControls.Controls.Add(this.listViewControls);
        this.tabPageControls.Location = new System.Drawing.Point(4, 29);
        this.tabPageControls.Name = "tabPageControls";
        this.tabPageControls.Padding = new System.Windows.Forms.Padding(8);
        this.tabPageControls.Size = new System.Drawing.Size(726, 192);
        this.tabPageControls.TabIndex = 2;
        this.tabPageControls.Text = "Controls";
        this.tabPageControls.UseVisualStyleBackColor = true;

        this.listViewControls.Dock = System.Windows.Forms.DockStyle.Fill;
        this.listViewControls.FullRowSelect = true;
        this.listViewControls.Location = new System.Drawing.Point(8, 8);
        this.listViewControls.Name = "listViewControls";
        this.listViewControls.Size = new System.Drawing.Size(710, 176);
        this.listViewControls.TabIndex = 13;
        this.listViewControls.UseCompatibleStateImageBehavior = false;
        this.listViewControls.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.ListViewControls_ItemSelectionChanged);
        this.listViewControls.DoubleClick += new System.EventHandler(this.ListViewControls_DoubleClick);
        this.listViewControls.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListViewControls_KeyDown);

        this.panelControl.Controls.Add(this.buttonDown);
        this.panelControl.Controls.Add(this.buttonUp);
        this.panelControl.Controls.Add(this.panelSpace);
        this.panelControl.Controls.Add(this.buttonDelete);
        this.panelControl.Controls.Add(this.buttonCopy);
        this.panelControl.Controls.Add(this.buttonEdit);
        this.panelControl.Controls.Add(this.buttonAdd);
        this.panelControl.Controls.Add(this.buttonScan);
        this.panelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panelControl.Location = new System.Drawing.Point(12, 259);
        this.panelControl.Name = "panelControl";
        this.panelControl.Padding = new System.Windows.Forms.Padding(0, 12, 0, 0);
        this.panelControl.Size = new System.Drawing.Size(734, 41);
        this.panelControl.TabIndex = 14;

        this.buttonDown.Dock = System.Windows.Forms.DockStyle.Left;
        this.buttonDown.Location = new System.Drawing.Point(482, 12);
        this.buttonDown.Name = "buttonDown";
        this.buttonDown.Size = new System.Drawing.Size(94, 29);
        this.buttonDown.TabIndex = 22;
        this.buttonDown.Text = "Down";
        this.buttonDown.UseVisualStyleBackColor = true;
        this.buttonDown.Click += new System.EventHandler(this.ButtonDown_Click);

        this.buttonUp.Dock = System.Windows.Forms.DockStyle.Left;
        this.buttonUp.Location = new System.Drawing.Point(388, 12);
        this.buttonUp.Name = "buttonUp";
        this.buttonUp.Size = new System.Drawing.Size(94, 29);
        this.buttonUp.TabIndex = 21;
        this.buttonUp.Text = "Up";
        this.buttonUp.UseVisualStyleBackColor = true;
        this.buttonUp.Click += new System.EventHandler(this.ButtonUp_Click);

        this.panelSpace.Dock = System.Windows.Forms.DockStyle.Left;
        this.panelSpace.Location = new System.Drawing.Point(376, 12);
        this.panelSpace.Name = "panelSpace";
        this.panelSpace.Size = new System.Drawing.Size(12, 29);
        this.panelSpace.TabIndex = 20;

        this.buttonDelete.Dock = System.Windows.Forms.DockStyle.Left;
        this.buttonDelete.Location = new System.Drawing.Point(282, 12);
        this.buttonDelete.Name = "buttonDelete";
        this.buttonDelete.Size = new System.Drawing.Size(94, 29);
        this.buttonDelete.TabIndex = 18;
        this.buttonDelete.Text = "Delete";
        this.buttonDelete.UseVisualStyleBackColor = true;
        this.buttonDelete.Click += new System.EventHandler(this.ButtonDelete_Click);

        this.buttonCopy.Dock = System.Windows.Forms.DockStyle.Left;
        this.buttonCopy.Location = new System.Drawing.Point(188, 12);
        this.buttonCopy.Name = "buttonCopy";
        this.buttonCopy.Size = new System.Drawing.Size(94, 29);
        this.buttonCopy.TabIndex = 17;
        this.buttonCopy.Text = "Copy";
        this.buttonCopy.UseVisualStyleBackColor = true;
        this.buttonCopy.Click += new System.EventHandler(this.ButtonCopy_Click);

        this.buttonEdit.Dock = System.Windows.Forms.DockStyle.Left;
        this.buttonEdit.Location = new System.Drawing.Point(94, 12);
        this.buttonEdit.Name = "buttonEdit";
        this.buttonEdit.Size = new System.Drawing.Size(94, 29);
        this.buttonEdit.TabIndex = 16;
        this.buttonEdit.Text = "Edit";
        this.buttonEdit.UseVisualStyleBackColor = true;
        this.buttonEdit.Click += new System.EventHandler(this.ButtonEdit_Click);

        this.buttonAdd.Dock = System.Windows.Forms.DockStyle.Left;
        this.buttonAdd.Location = new System.Drawing.Point(0, 12);
        this.buttonAdd.Name = "buttonAdd";
        this.buttonAdd.Size = new System.Drawing.Size(94, 29);
        this.buttonAdd.TabIndex = 15;
        this.buttonAdd.Text = "Add";
        this.buttonAdd.UseVisualStyleBackColor = true;
        this.buttonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);

        this.buttonScan.Dock = System.Windows.Forms.DockStyle.Right;
        this.buttonScan.Location = new System.Drawing.Point(640, 12);
        this.buttonScan.Name = "buttonScan";
        this.buttonScan.Size = new System.Drawing.Size(94, 29);
        this.buttonScan.TabIndex = 19;
        this.buttonScan.Text = "Scan";
        this.buttonScan.UseVisualStyleBackColor = true;
        this.buttonScan.Click += new System.EventHandler(this.ButtonScan_Click);

        this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(782, 607);
        this.Controls.Add(this.panelContent);
        this.Controls.Add(this.panelProperties);
        this.Controls.Add(this.panelFooter);
        this.Name = "RepositoryPageDlg";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Talritix Page";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RepositoryPageDialog_FormClosing);
        this.Load += new System.EventHandler(this.RepositoryPageDialog_Load);
        this.panelFooter.ResumeLayout(false);
        this.panelProperties.ResumeLayout(false);
        this.groupBoxProperties.ResumeLayout(false);
        this.tableLayoutPanel.ResumeLayout(false);
        this.tableLayoutPanel.PerformLayout();
        this.panelContent.ResumeLayout(false);
        this.groupBoxObjects.ResumeLayout(false);
        this.tabControlObjects.ResumeLayout(false);
        this.tabPageSynchronizers.ResumeLayout(false);
        this.tabPageMembers.ResumeLayout(false);
        this.tabPageControls.ResumeLayout(false);
        this.panelControl.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
