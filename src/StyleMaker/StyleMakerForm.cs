/*
 * Hosts the main style-editing window and the program's entry point. The constructor builds the
 * designer layout, adds the design, settings, collection and preview panes, then creates an
 * ApplicationController and hands it to each pane. Most menu commands are short Do methods that
 * forward to the controller's AppInterface. Where unsaved work could be lost, they ask about a
 * dirty document first. StyleMakerContext creates the form, restores configuration before showing
 * it, saves configuration when closing starts, and ends the message loop once the form has closed.
 * If the default preview model fails to load, the application exits.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using style_maker;


namespace StyleMaker
{
    public partial class StyleMakerForm : System.Windows.Forms.Form
    {
        private StyleBuilderUI.ApplicationController m_appController;
        private TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage2;
        private TabPage tabPage3;
        private StyleBuilderUI.StyleDesignPane m_styleDesignPane;
        private MainMenu menuMain;
        private MenuItem menuFile;
        private MenuItem menuItemExit;
        private MenuItem menuItemNew;
        private MenuItem menuItemLoadStyle;
        private MenuItem menuItemLoadModel;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItemSaveStyleAs;
        private System.Windows.Forms.MenuItem menuItemSaveStyle;
        private System.Windows.Forms.MenuItem menuEdit;
        private System.Windows.Forms.MenuItem menuItemUndo;
        private System.Windows.Forms.MenuItem menuItemRedo;
        private System.Windows.Forms.MenuItem menuItemSep2;
        private System.Windows.Forms.MenuItem menuItemPreferences;
        private System.Windows.Forms.MenuItem menuItemOpenCollection;
        private System.Windows.Forms.MenuItem menuItemCollectionFromStyle;
        private System.Windows.Forms.MenuItem menuPreview;
        private System.Windows.Forms.MenuItem menuCollection;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItemGenTemplate;
        private System.Windows.Forms.MenuItem menuItemLoadTemplate;
        private System.Windows.Forms.MenuItem menuItemFromTemplate;
        private System.Windows.Forms.Panel panelRightHS;
        private System.Windows.Forms.MenuItem menuHelp;
        private System.Windows.Forms.MenuItem menuItemHelpCenter;
        private System.Windows.Forms.MenuItem menuItemFeedback;
        private System.Windows.Forms.MenuItem menuItem8;
        private System.Windows.Forms.MenuItem menuItemAbout;
        private System.Windows.Forms.MenuItem menuItem10;
        private System.Windows.Forms.MenuItem menuItemWebUpdate;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Splitter splitterVertical;
        private System.Windows.Forms.Splitter m_splitter1;
        private StyleBuilderUI.StylePreviewPane m_stylePreviewPane;
        private StyleBuilderUI.SMTreeView m_smTreeView1;
        private StyleBuilderUI.SettingsInspector m_settingsInspector1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private unsafe StyleMakerFormObserver* m_observer;
        //=================================================================================
        //=================================================================================
        private unsafe dorviza.utils.X64MemoryShifter*
				    m_pX64MemoryShifter;
        /// <summary>
        /// Delegates to the int overload, which ignores its argument.
        /// </summary>
        public unsafe StyleMakerForm() : this(0)
        {
        }

        /// <summary>
        /// Creates the panes that InitializeComponent leaves out: the design pane and the settings
        /// in the two tabs, the preview above the collections on the right, then the controller.
        /// </summary>
        public StyleMakerForm(int unused) : base()
        {
            // Must run first so that tabPage2, tabPage3 and panelRightHS exist before panes are
            // added to them.
            InitializeComponent();

            m_styleDesignPane = new StyleBuilderUI.StyleDesignPane { Dock = DockStyle.Fill };
            tabPage2.Controls.Add(m_styleDesignPane);
            m_settingsInspector1 = new StyleBuilderUI.SettingsInspector { Dock = DockStyle.Fill };
            tabPage3.Controls.Add(m_settingsInspector1);

            // WinForms docks the last-added control first. Adding tree, splitter, then preview
            // gives the preview the top 300 pixels, puts the splitter just beneath it, and lets
            // the tree view fill the rest.
            m_smTreeView1 = new StyleBuilderUI.SMTreeView { Dock = DockStyle.Fill };
            m_splitter1 = new Splitter { Dock = DockStyle.Top };
            m_stylePreviewPane = new StyleBuilderUI.StylePreviewPane { Dock = DockStyle.Top, Height = 300 };
            panelRightHS.Controls.Add(m_smTreeView1);
            panelRightHS.Controls.Add(m_splitter1);
            panelRightHS.Controls.Add(m_stylePreviewPane);

            // Runs last because it hands the controller to the panes created above.
            InitAppController();
        }

        /// <summary>
        /// The filter alternates description and pattern, so this gives two choices: OBJ files,
        /// then every file.
        /// </summary>
        public const string ModelFileFilter = "OBJ models (*.obj)|*.obj|All files (*.*)|*.*";

        //                  GET
        public StyleBuilderUI.StyleDesignPane StyleDesignPane { get => m_styleDesignPane; }

        public StyleBuilderUI.StylePreviewPane PreviewPane { get => m_stylePreviewPane; }

        public StyleBuilderUI.SMTreeView CollectionView { get => m_smTreeView1; }

        /// <summary>
        /// Yields null before InitAppController has run and after Shutdown has cleared the
        /// controller.
        /// </summary>
        public IStyleMakerApp AppInterface => m_appController?.AppInterface;

        //                     GET
        public int PreviewSplitPosition
        {
            // Falls back to 100 while no splitter exists, and the setter ignores the value in that
            // case.
            get => m_splitter1?.SplitPosition ?? 100;
            //                     SET
            set {
                if (m_splitter1 != null) {
                    m_splitter1.SplitPosition = value;
                } // IF !NULL
            }
        }

        public StyleBuilderUI.ApplicationController AppController
        {
            get => m_appController;
        }
            
        //=================================================================================
        //=================================================================================
        public void Startup()
        {
        }

        //=================================================================================
        //=================================================================================
        public void Shutdown()
        {
            // Clearing the field makes a second call a no-op. The idle and Activated handlers also
            // test this field, so they skip the controller once it is gone.
            if (m_appController != null) {
                m_appController.AppInterface.ShutDown();
                m_appController = null;
            } // IF !NULL
        }

        public void SaveApplicationConfiguration()
        {
            // Both configuration calls need the controller. StyleMakerContext restores right after
            // construction and saves from the Closing event.
            m_appController.AppInterface.SaveApplicationConfiguration();
        }

        public void RestoreApplicationConfiguration()
        {
            m_appController.AppInterface.RestoreApplicationConfiguration();
        }

        public bool DoSetupOnLoad()
        {
            // A missing default model stops setup before any document exists. The Load handler
            // then exits the application.
            if (!LoadDefaultModel()) {
                return false;
            }
            m_appController.AppInterface.CreateNewBlankDocument();
            // Shows the first tab, the one holding the design pane.
            tabControl1.SelectedIndex = 0;
            return true;
        }

        /// <summary>
        /// Loads the model that the preferences name into the preview.
        /// </summary>
        public bool LoadDefaultModel()
        {
            // The path comes from the controller's interface, so this needs InitAppController to
            // have run.
            string path = AppInterface.DefaultModelPath;
            if (!m_stylePreviewPane.LoadModel(path)) {
                MessageBox.Show(this, "The default preview model " + path + " could not be loaded.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        public static bool LicensingInitialized()
        {
            return licensingInitialized_;
        }

        //							Init/Uninit
        protected void InitAppController()
        {
            // The UIManager gets this form and the preview pane, and the controller is built on
            // top of it. Panes are initialized afterwards, so each one receives a fully
            // constructed controller.
            style_maker.UIManager uimanager = new style_maker.UIManager(this, m_stylePreviewPane);

            m_appController = new StyleBuilderUI.ApplicationController(uimanager);

            // Runs the controller's idle work each time the message queue empties.
            Application.Idle += new EventHandler(IdleEventHandler);

            Debug.Assert(m_styleDesignPane != null);
            // The design pane, the collection view, the settings inspector and the preview pane
            // all get the same controller instance.
            m_styleDesignPane.SetAppController(m_appController);
            CollectionView.Init(m_appController);
            m_settingsInspector1.Init(m_appController);
            m_stylePreviewPane.Init(m_appController);
        }

        protected void DoExitApplication()
        {
            Close();
        }

        protected void DoNewStyle()
        {
            // A clean document skips the prompt. A dirty one is replaced only when
            // AskUserAndSaveChanges returns true.
            if (!m_appController.AppInterface.GetDocumentIsDirtyState() || m_appController.AskUserAndSaveChanges()) {
                m_appController.AppInterface.CreateNewBlankDocument();
            } // IF DOCUMENT NOT DIRTY
        }

        /// <summary>
        /// As with New, a dirty style is offered for saving first.
        /// </summary>
        protected void DoLoadStyleFile()
        {
            if (m_appController.AppInterface.GetDocumentIsDirtyState() && !m_appController.AskUserAndSaveChanges()) {
                return;
            }
            // The file dialog appears only after the save prompt has been passed. Backing out of
            // that prompt leaves the current document untouched.
            string path = AskForFileToOpen(StyleBuilderUI.ApplicationController.StyleFileFilter);
            if (path != null) {
                LoadStyleFile(path);
            }
        }

        /// <summary>
        /// The file chosen in an open dialog, or null when the dialog is cancelled.
        /// </summary>
        protected string AskForFileToOpen(string filter)
        {
            using (OpenFileDialog dialog = new OpenFileDialog()) {
                dialog.Filter = filter;
                // Returns the chosen path on OK and null on any other result. The using block
                // disposes the dialog after FileName has been read.
                return (dialog.ShowDialog(this) == DialogResult.OK) ? dialog.FileName : null;
            }
        }

        protected void ShowStyleOpenErrorMessage(string fileName)
        {
            MessageBox.Show(this, "The style file " + fileName + " could not be opened.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// A model that can't be read keeps the current one.
        /// </summary>
        protected void DoLoadModel()
        {
            string path = AskForFileToOpen(ModelFileFilter);
            // A cancelled dialog gives null and shows nothing. Only a failed load shows the file
            // name.
            if (path != null && !m_stylePreviewPane.LoadModel(path)) {
                MessageBox.Show(this, "The model " + System.IO.Path.GetFileName(path) + " could not be read.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected void DoOpenCollection()
        {
            FolderBrowser browser = new FolderBrowser();
            // The conditions are checked left to right. A cancelled dialog or an empty path never
            // reaches OpenImageCollection, and the message appears only when that call returns 0.
            if (browser.BrowseDialog("Choose a folder of stroke images") == DialogResult.OK
                && browser.DirectoryPath.Length > 0
                && m_appController.AppInterface.OpenImageCollection(browser.DirectoryPath) == 0) {
                MessageBox.Show(this, "The folder " + browser.DirectoryPath + " holds no images.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        protected void DoOpenStyleAsCollection()
        {
            string path = AskForFileToOpen(StyleBuilderUI.ApplicationController.StyleFileFilter);
            // The message appears only for a chosen file for which OpenStyleAsCollection returns
            // 0. Cancelling shows nothing.
            if (path != null && m_appController.AppInterface.OpenStyleAsCollection(path) == 0) {
                MessageBox.Show(this, System.IO.Path.GetFileName(path) + " is not a style with strokes.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// true puts the template's strokes into the style; false makes a collection of them.
        /// </summary>
        protected void DoLoadTemplate(bool intoDocument)
        {
            // The filter offers PNG images first and all files second.
            string path = AskForFileToOpen("PNG images (*.png)|*.png|All files (*.*)|*.*");
            if (path != null && !m_appController.AppInterface.LoadTemplate(path, intoDocument)) {
                MessageBox.Show(this, System.IO.Path.GetFileName(path) + " is not an image.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        protected void DoGenerateTemplate()
        {
            // Opens the template generator modally with the controller and ignores its result.
            new StyleBuilderUI.DlgGenerateTemplate(m_appController).ShowDialog();
        }

        protected void DoOpenHelpTopicUrl(string helpTopic)
        {
            m_appController.AppInterface.OpenUrl(helpTopic);
        }

        protected void LoadStyleFile(string filePath)
        {
            // On failure, a blank document replaces whatever the load left behind. The error then
            // names only the file, not its full path.
            if (!m_appController.AppInterface.NewDocumentFromStyleFile(filePath)) {
                m_appController.AppInterface.CreateNewBlankDocument();
                string path = System.IO.Path.GetFileName(filePath);
                ShowStyleOpenErrorMessage(path);
            }
        }

        /// <summary>
        /// Application.Idle stays subscribed after Shutdown, so the null check keeps idle ticks
        /// harmless.
        /// </summary>
        protected void IdleEventHandler(object sender, EventArgs e)
        {
            if (m_appController != null) {
                m_appController.AppInterface.DoIdleTasks();
            }
        }
    
        protected unsafe void IsLoggedInCommandHandler(object sender, EventArgs e)
        {
            if (NativeMethods.IsLoggedIn(NativeMethods.BuildLicenseConfiguration()))
                MessageBox.Show("You are signed in", "Sign-in Status", MessageBoxButtons.OK);
            else
                MessageBox.Show("You are not signed in", "Sign-in Status", MessageBoxButtons.OK);

            GC.KeepAlive(this);
        }

        protected void WelcomeDialogCommandHandler(object sender, EventArgs e)
        {
            NativeMethods.ShowWelcomeDialog(Rensario.eWelcomeInitPage.First);
            GC.KeepAlive(this);
        }

        protected void ActionDialogCommandHandler(object sender, EventArgs e)
        {
            NativeMethods.ActionDialog();

            GC.KeepAlive(this);
        }

        protected void DoMenuCheckForUpdate()
        {
            // Opens the welcome dialog at its update page. GC.KeepAlive keeps the form reachable
            // until the native call returns.
            NativeMethods.ShowWelcomeDialog(Rensario.eWelcomeInitPage.AutoUpdate);

            GC.KeepAlive(this);
        }

        protected void TestAutoUpdate(object sender, EventArgs e)
        {
            NativeMethods.ShowWelcomeDialog(Rensario.eWelcomeInitPage.AutoUpdate);

            GC.KeepAlive(this);
        }

        protected void DoUndo()
        {
            m_appController.AppInterface.Undo();
        }

        protected void DoRedo()
        {
            m_appController.AppInterface.Redo();
        }

        private void OnMenuPopup(object sender, EventArgs e)
        {
            // Both the File and Edit menus are attached to this handler, so the Undo and Redo
            // states are refreshed just before either menu drops down.
            menuItemUndo.Enabled = m_appController.AppInterface.CanUndo();
            menuItemRedo.Enabled = m_appController.AppInterface.CanRedo();
        }

        protected void DoPreferences()
        {
            // Current preferences are copied into the dialog first and read back only on OK, so
            // Cancel discards the edits.
            StyleBuilderUI.Preferences prefs = new StyleBuilderUI.Preferences();
            prefs.Setup(AppInterface);
            if (prefs.ShowDialog() == DialogResult.OK) {
                prefs.ReadOut(AppInterface);
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // base.OnClosing raises Closing before the dirty check, so StyleMakerContext saves
            // configuration even when the user then cancels the close.
            base.OnClosing(e);
            // Setting Cancel keeps the form open when the user backs out of saving.
            if (m_appController.AppInterface.GetDocumentIsDirtyState() && !m_appController.AskUserAndSaveChanges()) {
                e.Cancel = true;
            } // IF DOCUMENT DIRTY
        }

        protected static bool licensingInitialized_ = false;

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // A modal dialog runs its own message loop. The form therefore closes every modal
            // form, reposts WM_CLOSE to itself and returns. The repeated message arrives after
            // those loops unwind and then reaches base.WndProc.
            if ( m.Msg == NativeMethods.WM_CLOSE ) {
                // shut down any modal dlg that's visible, and if that's true
                // post a msg to main wnd for repeating this close
                
                bool hasModal = false;

                // Open forms are copied into an ArrayList first because closing a form changes
                // Application.OpenForms during the loop.
                foreach ( Form form in new System.Collections.ArrayList( Application.OpenForms ) ) {
                    if ( form.Modal ) {
                        form.Close();
                        hasModal = true;
                    }
                }

                if ( hasModal ) {
                    // PostMessageW queues the message instead of sending it, so the retry is
                    // handled later by the main message loop.
                    NativeMethods.PostMessageW( Handle, NativeMethods.WM_CLOSE, 0ul, 0L );
                    return;
                }
            }
            
            base.WndProc( ref m );
            GC.KeepAlive( this );
        }

        unsafe void ReleaseResources()
        {
            // The pointer is copied, the native object destroyed, and its memory freed with the
            // struct's size. The field is then nulled so a later call skips this block.
            if ( m_pX64MemoryShifter != null ) {
                dorviza.utils.X64MemoryShifter* shifter = m_pX64MemoryShifter;

                NativeMethods.DestroyMemoryShifter( shifter );
                NativeMethods.Delete( shifter, (ulong)sizeof( dorviza.utils.X64MemoryShifter ) );
                
                m_pX64MemoryShifter = null;
            }

            if ( components != null ) {
                components.Dispose();
                Shutdown();
            } // IF !NULL

            GC.KeepAlive( this );
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StyleMakerForm));
            this.menuMain = new System.Windows.Forms.MainMenu(this.components);
            this.menuFile = new System.Windows.Forms.MenuItem();
            this.menuItemNew = new System.Windows.Forms.MenuItem();
            this.menuItemLoadStyle = new System.Windows.Forms.MenuItem();
            this.menuItemSaveStyle = new System.Windows.Forms.MenuItem();
            this.menuItemSaveStyleAs = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItemLoadTemplate = new System.Windows.Forms.MenuItem();
            this.menuItemGenTemplate = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItemExit = new System.Windows.Forms.MenuItem();
            this.menuEdit = new System.Windows.Forms.MenuItem();
            this.menuItemUndo = new System.Windows.Forms.MenuItem();
            this.menuItemRedo = new System.Windows.Forms.MenuItem();
            this.menuItemSep2 = new System.Windows.Forms.MenuItem();
            this.menuItemPreferences = new System.Windows.Forms.MenuItem();
            this.menuCollection = new System.Windows.Forms.MenuItem();
            this.menuItemOpenCollection = new System.Windows.Forms.MenuItem();
            this.menuItemCollectionFromStyle = new System.Windows.Forms.MenuItem();
            this.menuItemFromTemplate = new System.Windows.Forms.MenuItem();
            this.menuPreview = new System.Windows.Forms.MenuItem();
            this.menuItemLoadModel = new System.Windows.Forms.MenuItem();
            this.menuHelp = new System.Windows.Forms.MenuItem();
            this.menuItemHelpCenter = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItemFeedback = new System.Windows.Forms.MenuItem();
            this.menuItemWebUpdate = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.menuItemAbout = new System.Windows.Forms.MenuItem();
            this.panelRightHS = new System.Windows.Forms.Panel();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.splitterVertical = new System.Windows.Forms.Splitter();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuMain
            // 
            this.menuMain.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuFile,
            this.menuEdit,
            this.menuCollection,
            this.menuPreview,
            this.menuHelp});
            // 
            // menuFile
            // 
            this.menuFile.Index = 0;
            this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemNew,
            this.menuItemLoadStyle,
            this.menuItemSaveStyle,
            this.menuItemSaveStyleAs,
            this.menuItem3,
            this.menuItemLoadTemplate,
            this.menuItemGenTemplate,
            this.menuItem1,
            this.menuItemExit});
            resources.ApplyResources(this.menuFile, "menuFile");
            this.menuFile.Popup += new System.EventHandler(this.OnMenuPopup);
            // 
            // menuItemNew
            // 
            this.menuItemNew.Index = 0;
            resources.ApplyResources(this.menuItemNew, "menuItemNew");
            this.menuItemNew.Click += new System.EventHandler(this.menuItemNew_Click);
            // 
            // menuItemLoadStyle
            // 
            this.menuItemLoadStyle.Index = 1;
            resources.ApplyResources(this.menuItemLoadStyle, "menuItemLoadStyle");
            this.menuItemLoadStyle.Click += new System.EventHandler(this.menuItemLoadStyle_Click);
            // 
            // menuItemSaveStyle
            // 
            this.menuItemSaveStyle.Index = 2;
            resources.ApplyResources(this.menuItemSaveStyle, "menuItemSaveStyle");
            this.menuItemSaveStyle.Click += new System.EventHandler(this.menuItemSaveStyle_Click);
            // 
            // menuItemSaveStyleAs
            // 
            this.menuItemSaveStyleAs.Index = 3;
            resources.ApplyResources(this.menuItemSaveStyleAs, "menuItemSaveStyleAs");
            this.menuItemSaveStyleAs.Click += new System.EventHandler(this.menuItemSaveStyleAs_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 4;
            resources.ApplyResources(this.menuItem3, "menuItem3");
            // 
            // menuItemLoadTemplate
            // 
            this.menuItemLoadTemplate.Index = 5;
            resources.ApplyResources(this.menuItemLoadTemplate, "menuItemLoadTemplate");
            this.menuItemLoadTemplate.Click += new System.EventHandler(this.menuItemLoadTemplate_Click);
            // 
            // menuItemGenTemplate
            // 
            this.menuItemGenTemplate.Index = 6;
            resources.ApplyResources(this.menuItemGenTemplate, "menuItemGenTemplate");
            this.menuItemGenTemplate.Click += new System.EventHandler(this.menuItemGenTemplate_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 7;
            resources.ApplyResources(this.menuItem1, "menuItem1");
            // 
            // menuItemExit
            // 
            this.menuItemExit.Index = 8;
            resources.ApplyResources(this.menuItemExit, "menuItemExit");
            this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
            // 
            // menuEdit
            // 
            this.menuEdit.Index = 1;
            this.menuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemUndo,
            this.menuItemRedo,
            this.menuItemSep2,
            this.menuItemPreferences});
            resources.ApplyResources(this.menuEdit, "menuEdit");
            this.menuEdit.Popup += new System.EventHandler(this.OnMenuPopup);
            // 
            // menuItemUndo
            // 
            resources.ApplyResources(this.menuItemUndo, "menuItemUndo");
            this.menuItemUndo.Index = 0;
            this.menuItemUndo.Click += new System.EventHandler(this.menuItemUndo_Click);
            // 
            // menuItemRedo
            // 
            resources.ApplyResources(this.menuItemRedo, "menuItemRedo");
            this.menuItemRedo.Index = 1;
            this.menuItemRedo.Click += new System.EventHandler(this.menuItemRedo_Click);
            // 
            // menuItemSep2
            // 
            this.menuItemSep2.Index = 2;
            resources.ApplyResources(this.menuItemSep2, "menuItemSep2");
            // 
            // menuItemPreferences
            // 
            this.menuItemPreferences.Index = 3;
            resources.ApplyResources(this.menuItemPreferences, "menuItemPreferences");
            this.menuItemPreferences.Click += new System.EventHandler(this.menuItemPreferences_Click);
            // 
            // menuCollection
            // 
            this.menuCollection.Index = 2;
            this.menuCollection.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemOpenCollection,
            this.menuItemCollectionFromStyle,
            this.menuItemFromTemplate});
            resources.ApplyResources(this.menuCollection, "menuCollection");
            // 
            // menuItemOpenCollection
            // 
            this.menuItemOpenCollection.Index = 0;
            resources.ApplyResources(this.menuItemOpenCollection, "menuItemOpenCollection");
            this.menuItemOpenCollection.Click += new System.EventHandler(this.menuItemOpenCollection_Click);
            // 
            // menuItemCollectionFromStyle
            // 
            this.menuItemCollectionFromStyle.Index = 1;
            resources.ApplyResources(this.menuItemCollectionFromStyle, "menuItemCollectionFromStyle");
            this.menuItemCollectionFromStyle.Click += new System.EventHandler(this.menuItemCollectionFromStyle_Click);
            // 
            // menuItemFromTemplate
            // 
            this.menuItemFromTemplate.Index = 2;
            resources.ApplyResources(this.menuItemFromTemplate, "menuItemFromTemplate");
            this.menuItemFromTemplate.Click += new System.EventHandler(this.menuItemFromTemplate_Click);
            // 
            // menuPreview
            // 
            this.menuPreview.Index = 3;
            this.menuPreview.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemLoadModel});
            resources.ApplyResources(this.menuPreview, "menuPreview");
            // 
            // menuItemLoadModel
            // 
            this.menuItemLoadModel.Index = 0;
            resources.ApplyResources(this.menuItemLoadModel, "menuItemLoadModel");
            this.menuItemLoadModel.Click += new System.EventHandler(this.menuItemLoadModel_Click);
            // 
            // menuHelp
            // 
            this.menuHelp.Index = 4;
            this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemHelpCenter,
            this.menuItem8,
            this.menuItemFeedback,
            this.menuItemWebUpdate,
            this.menuItem10,
            this.menuItemAbout});
            resources.ApplyResources(this.menuHelp, "menuHelp");
            // 
            // menuItemHelpCenter
            // 
            this.menuItemHelpCenter.Index = 0;
            resources.ApplyResources(this.menuItemHelpCenter, "menuItemHelpCenter");
            this.menuItemHelpCenter.Click += new System.EventHandler(this.menuItemHelpCenter_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 1;
            resources.ApplyResources(this.menuItem8, "menuItem8");
            // 
            // menuItemFeedback
            // 
            this.menuItemFeedback.Index = 2;
            resources.ApplyResources(this.menuItemFeedback, "menuItemFeedback");
            this.menuItemFeedback.Click += new System.EventHandler(this.menuItemSuggestion_Click);
            // 
            // menuItemWebUpdate
            // 
            this.menuItemWebUpdate.Index = 3;
            resources.ApplyResources(this.menuItemWebUpdate, "menuItemWebUpdate");
            this.menuItemWebUpdate.Click += new System.EventHandler(this.menuItemCheckUpdate_Click);
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 4;
            resources.ApplyResources(this.menuItem10, "menuItem10");
            // 
            // menuItemAbout
            // 
            this.menuItemAbout.Index = 5;
            resources.ApplyResources(this.menuItemAbout, "menuItemAbout");
            this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
            // 
            // panelRightHS
            // 
            this.panelRightHS.BackColor = System.Drawing.SystemColors.InactiveBorder;
            resources.ApplyResources(this.panelRightHS, "panelRightHS");
            this.panelRightHS.Name = "panelRightHS";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            resources.ApplyResources(this.errorProvider1, "errorProvider1");
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // splitterVertical
            // 
            resources.ApplyResources(this.splitterVertical, "splitterVertical");
            this.splitterVertical.Name = "splitterVertical";
            this.splitterVertical.TabStop = false;
            // 
            // StyleMakerForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panelRightHS);
            this.Controls.Add(this.splitterVertical);
            this.Controls.Add(this.tabControl1);
            this.Menu = this.menuMain;
            this.Name = "StyleMakerForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Load += new System.EventHandler(this.StyleMakerForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.Activated += new System.EventHandler(this.StyleMakerForm_Activated);
            this.HandleCreated += new System.EventHandler(this.StyleMakerForm_HandleCreated);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void menuItemExit_Click(object sender, EventArgs e)
        {
            DoExitApplication();
        }

        private void menuItemNew_Click(object sender, EventArgs e)
        {
            DoNewStyle();
        }

        private void menuItemLoadStyle_Click(object sender, EventArgs e)
        {
            DoLoadStyleFile();
        }

        private void menuItemLoadModel_Click(object sender, EventArgs e)
        {
            DoLoadModel();
        }
                
        private void menuItemSaveStyleAs_Click(object sender, EventArgs e)
        {
            m_appController.DoSaveAs();
        }

        private void menuItemSaveStyle_Click(object sender, EventArgs e)
        {
            m_appController.DoSave();
        }

        private void StyleMakerForm_Load(object sender, EventArgs e)
        {
            // Application.Exit is queued with BeginInvoke instead of being called inside Load, so
            // it runs after the Load handler has returned.
            if(!DoSetupOnLoad()){
                BeginInvoke(new MethodInvoker(Application.Exit));
            }
        }
        
        private void StyleMakerForm_Activated(object sender, EventArgs e)
        {
            // The check skips the refresh once Shutdown has cleared the controller.
            if (m_appController != null) {
                m_appController.AppInterface.RefreshStylePreview();
            } // IF !NULL
        }

        private void menuItemUndo_Click(object sender, EventArgs e)
        {
            DoUndo();
        }

        private void menuItemRedo_Click(object sender, EventArgs e)
        {
            DoRedo();
        }

        private void menuItemPreferences_Click(object sender, EventArgs e)
        {
            DoPreferences();
        }

        private void menuItemOpenCollection_Click(object sender, System.EventArgs e)
        {
            DoOpenCollection();
        }

        private void menuItemCollectionFromStyle_Click(object sender, System.EventArgs e)
        {
            DoOpenStyleAsCollection();
        }

        private void menuItemGenTemplate_Click(object sender, System.EventArgs e)
        {
            DoGenerateTemplate();
        }

        private void menuItemLoadTemplate_Click(object sender, System.EventArgs e)
        {
            DoLoadTemplate(true);
        }
        private void menuItemFromTemplate_Click(object sender, System.EventArgs e)
        {
            DoLoadTemplate(false);
        }

        private void menuItemHelpCenter_Click(object sender, System.EventArgs e)
        {
            // The native side is given the URL elements first, and then the topic is opened by
            // name. GC.KeepAlive keeps the form reachable across both calls.
            NativeMethods.ProvideHelpCenterUrlElements();

            DoOpenHelpTopicUrl("HELP_CENTER");

            GC.KeepAlive(this);
        }

        private void menuItemSuggestion_Click(object sender, System.EventArgs e)
        {
            NativeMethods.ProvideFeedbackUrlElements();

            DoOpenHelpTopicUrl("FEEDBACK");

            GC.KeepAlive(this);
        }

        private void StyleMakerForm_HandleCreated(object sender, System.EventArgs e)
        {
            // Runs once the window handle exists and passes that handle to native code.
            NativeMethods.DoAfterShowingAndOrUpdating(Handle);

            GC.KeepAlive(this);
        }

        private void menuItemCommunity_Click(System.Object sender, System.EventArgs e)
        {
            this.DoOpenHelpTopicUrl("COMMUNITY");
        }

        private void menuItemCheckUpdate_Click(System.Object sender, System.EventArgs e)
        {
            this.DoMenuCheckForUpdate();
        }

        private void menuItemAbout_Click(System.Object sender, System.EventArgs e)
        {
            AboutForm aboutForm = new AboutForm();
            aboutForm.ShowDialog(this);
        }

        protected override void Dispose(bool disposing)
        {
            // ReleaseResources frees the native object and the designer container, then shuts the
            // controller down. The finally block makes base disposal run even if that throws.
            if (disposing) {
                try {
                    ReleaseResources();
                } finally {
                    base.Dispose(true);
                }
            } else {
                base.Dispose(false);
            }
        }
    }
}

namespace style_maker {

    /// <summary>
    /// Ties the message loop to the main form. ExitThread ends the loop once the form has closed,
    /// and closing first saves the application configuration.
    /// </summary>
    public class StyleMakerContext : ApplicationContext
    {
        private StyleMaker.StyleMakerForm mainForm;

        public StyleMakerContext()
        {
            mainForm = new StyleMaker.StyleMakerForm();
            mainForm.Closing += new System.ComponentModel.CancelEventHandler(OnFormClosing);
            mainForm.Closed += new EventHandler(OnFormClosed);
            // Configuration is restored before Show, so it is in place before the window first
            // appears.
            mainForm.RestoreApplicationConfiguration();
            mainForm.Show();
        }

        [STAThread]
        public static void Main()
        {
            StyleMakerContext context = new StyleMakerContext();
            // Run blocks until ExitThread is called. Uninit then releases native UI state after
            // the loop has ended.
            Application.Run(context);
            context.Uninit();
        }

        public void Uninit()
        {
            NativeMethods.ReleaseUIState();
            GC.KeepAlive( this );
        }

        public StyleMaker.StyleMakerForm GetMainForm()
        {
            return mainForm;
        }

        private void OnFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            mainForm.SaveApplicationConfiguration();
        }
        private void OnFormClosed(object sender, EventArgs e)
        {
            ExitThread();
        }

    }
}
