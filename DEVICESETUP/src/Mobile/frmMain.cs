/*
 * Builds a checkable tree from the XML device description and turns the user's choices into a
 * configuration XML string and back. The constructor parses the description into a SetupDocument,
 * builds an off-screen tree and serializes it, so startCfg starts as the default configuration. On
 * Load, LoadSetup rebuilds the visible tree, which refills parametersTable and foldersTable, then
 * applies startCfg by writing values and checked flags into the objects found there by id or name.
 * An OK close serializes the visible tree back into startCfg for GetStrConfig. The
 * suspending_BeforeCheck_event flag stops check changes made by code from cascading through
 * AfterCheck.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using DEVICE_SETUP;
namespace Mobile {

/// <summary>
/// Summary description for frmMain.
/// </summary>
internal class frmMain : System.Windows.Forms.Form
{

#region PRIVATE DATA
	private const int MAX_PARAMS = 500;
	private TreeView tvMain;
	private Panel plMain;

	private System.ComponentModel.IContainer components;

	private System.Windows.Forms.ImageList imgTree;
	/// <summary>
	/// OpType starts at opFinish, the enum's zero value, so a close by the window frame is handled
	/// like OK in frmMain_Closing and OkClosing.
	/// </summary>
	private enum EOpType
		{
			opFinish,
			opClear
		}

	private SetupDocument TheDocument;

	private Button btnFinish;
	private Button btnClear;
	private string configdescription;
	private string additionalInfo;
	/// <summary>
	/// IDs whose items are left out of the tree and skipped when a configuration is applied; null
	/// or empty hides nothing.
	/// </summary>
	private int[] donNotShowItemsIDs;
	private System.Windows.Forms.StatusBar statusBar1;
	private System.Windows.Forms.StatusBarPanel statusBarPanel1;
	private System.Windows.Forms.StatusBarPanel statusBarPanel2;
	private System.Windows.Forms.Label lblDescription;
	private System.Windows.Forms.Label lblPlease;
	private System.Windows.Forms.Panel panel2;
	private System.Windows.Forms.Splitter slMain;

	/// <summary>
	/// Both lists are refilled by fillFoldersLIst from the last tree built, so after LoadSetup they
	/// hold tvMain's nodes: folderNodes the root and every GroupNode node, leafNodes every
	/// Parameter node.
	/// </summary>
	IList folderNodes = new ArrayList();
	IList leafNodes = new ArrayList();

	private EOpType OpType;

	private string startCfg=null;
	/// <summary>
	/// While true, tvMain_AfterCheck ignores check changes, so bulk checks made by code do not
	/// cascade into subtrees.
	/// </summary>
	private bool suspending_BeforeCheck_event;
	/// <summary>
	/// Starts as the default configuration and is set again when the form closes as OK; LoadSetup
	/// falls back to it when startCfg cannot be applied.
	/// </summary>
	private string lastGoodStartCfg;
	/// <summary>
	/// Parameters are keyed by their id string and folders by Name; a repeated key keeps the last
	/// object added, so building tvMain replaces the entries left by the constructor's off-screen
	/// tree.
	/// </summary>
	Hashtable parametersTable = new Hashtable();
	Hashtable foldersTable = new Hashtable();
#endregion PRIVATE DATA


	public frmMain(string configdescription, string additionalInfo, int[] donNotShowItemsIDs)
	{


												this.configdescription = configdescription;
												this.additionalInfo = additionalInfo;
												this.donNotShowItemsIDs = donNotShowItemsIDs;
												//
												// Required for Windows Form 
												InitializeComponent();

												TheDocument = new SetupDocument(configdescription);
												// InitializeComponent must run first, since it
												// creates statusBarPanel1.
												statusBarPanel1.Text=additionalInfo;
											
												TheDocument.Init();
												//se non ho una configString  ne recupero una valida
												TreeView tv2 = new TreeView();
												// The off-screen tree exists only to produce the
												// default configuration string; building it also
												// fills the lookup tables, which LoadSetup later
												// refills with tvMain's objects.
												ScannerSetupToTreeView(TheDocument, tv2);
												XmlDocument xmlDoc = new XmlDocument();
												FromTreeViewToXml(tv2.Nodes[0], null, xmlDoc);
												startCfg = xmlDoc.InnerXml;
												lastGoodStartCfg = startCfg;
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
											{

												if (disposing)
													{
														if (components != null) 
															{
																components.Dispose();
															}
													}
												base.Dispose(disposing);
											}

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
											{
												this.components = new System.ComponentModel.Container();
												System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof (Mobile.frmMain));
												this.imgTree = new System.Windows.Forms.ImageList(this.components);
												this.tvMain = new System.Windows.Forms.TreeView();
												this.plMain = new System.Windows.Forms.Panel();
												this.lblPlease = new System.Windows.Forms.Label();
												this.lblDescription = new System.Windows.Forms.Label();
												this.btnFinish = new System.Windows.Forms.Button();
												this.btnClear = new System.Windows.Forms.Button();
												this.statusBar1 = new System.Windows.Forms.StatusBar();
												this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
												this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
												this.panel2 = new System.Windows.Forms.Panel();
												this.slMain = new System.Windows.Forms.Splitter();
												plMain.SuspendLayout();
												((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
												((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
												panel2.SuspendLayout();
												this.SuspendLayout();
												// 
												// imgTree
												// 
												this.imgTree.ImageSize = new System.Drawing.Size(32, 32);
												this.imgTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgTree.ImageStream")));
												this.imgTree.TransparentColor = System.Drawing.Color.Transparent;
												// 
												// tvMain
												// 
												this.tvMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
												this.tvMain.CheckBoxes = true;
												this.tvMain.Dock = System.Windows.Forms.DockStyle.Left;
												this.tvMain.ImageIndex = -1;
												this.tvMain.Location = new System.Drawing.Point(0, 0);
												this.tvMain.Name = "tvMain";
												this.tvMain.SelectedImageIndex = -1;
												this.tvMain.Size = new System.Drawing.Size(230, 422);
												this.tvMain.TabIndex = 5;
												this.tvMain.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvMain_AfterCheck);
												this.tvMain.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvMain_AfterSelect);
												this.tvMain.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvMain_BeforeCheck);
												// 
												// plMain
												// 
												this.plMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
												this.plMain.Controls.Add(this.lblPlease);
												this.plMain.Controls.Add(this.lblDescription);
												this.plMain.Controls.Add(this.btnFinish);
												this.plMain.Controls.Add(this.btnClear);
												this.plMain.Dock = System.Windows.Forms.DockStyle.Fill;
												this.plMain.Location = new System.Drawing.Point(230, 0);
												this.plMain.Name = "plMain";
												this.plMain.Size = new System.Drawing.Size(402, 422);
												this.plMain.TabIndex = 7;
												// 
												// lblPlease
												// 
												this.lblPlease.Location = new System.Drawing.Point(48, 96);
												this.lblPlease.Name = "lblPlease";
												this.lblPlease.Size = new System.Drawing.Size(296, 16);
												this.lblPlease.TabIndex = 11;
												this.lblPlease.Text = "Please, choose a subitem.";
												// 
												// lblDescription
												// 
												this.lblDescription.Location = new System.Drawing.Point(48, 56);
												this.lblDescription.Name = "lblDescription";
												this.lblDescription.Size = new System.Drawing.Size(320, 32);
												this.lblDescription.TabIndex = 10;
												this.lblDescription.Text = "XXXXXXXXXXXXXX";
												// 
												// btnFinish
												// 
												this.btnFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
												this.btnFinish.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
												this.btnFinish.Location = new System.Drawing.Point(218, 384);
												this.btnFinish.Name = "btnFinish";
												this.btnFinish.Size = new System.Drawing.Size(80, 24);
												this.btnFinish.TabIndex = 8;
												this.btnFinish.Text = "&OK";
												this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
												// 
												// btnClear
												// 
												this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
												this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
												this.btnClear.Location = new System.Drawing.Point(314, 384);
												this.btnClear.Name = "btnClear";
												this.btnClear.Size = new System.Drawing.Size(72, 24);
												this.btnClear.TabIndex = 9;
												this.btnClear.Text = "&Cancel";
												this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
												// 
												// statusBar1
												// 
												this.statusBar1.Location = new System.Drawing.Point(0, 422);
												this.statusBar1.Name = "statusBar1";
												this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																															   this.statusBarPanel1,
																															   this.statusBarPanel2});
												this.statusBar1.ShowPanels = true;
												this.statusBar1.Size = new System.Drawing.Size(632, 24);
												this.statusBar1.TabIndex = 14;
												this.statusBar1.Text = "statusBar1";
												this.statusBar1.PanelClick += new System.Windows.Forms.StatusBarPanelClickEventHandler(this.statusBar1_PanelClick);
												// 
												// statusBarPanel1
												// 
												this.statusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
												this.statusBarPanel1.Text = "statusBarPanel1";
												this.statusBarPanel1.Width = 97;
												// 
												// statusBarPanel2
												// 
												this.statusBarPanel2.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
												this.statusBarPanel2.Text = "statusBarPanel2";
												this.statusBarPanel2.Width = 519;
												// 
												// panel2
												// 
												this.panel2.Controls.Add(this.slMain);
												this.panel2.Controls.Add(this.plMain);
												this.panel2.Controls.Add(this.tvMain);
												this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
												this.panel2.Location = new System.Drawing.Point(0, 0);
												this.panel2.Name = "panel2";
												this.panel2.Size = new System.Drawing.Size(632, 422);
												this.panel2.TabIndex = 16;
												// 
												// slMain
												// 
												this.slMain.Location = new System.Drawing.Point(230, 0);
												this.slMain.Name = "slMain";
												this.slMain.Size = new System.Drawing.Size(4, 422);
												this.slMain.TabIndex = 8;
												this.slMain.TabStop = false;
												// 
												// frmMain
												// 
												this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
												this.ClientSize = new System.Drawing.Size(632, 446);
												this.Controls.Add(this.panel2);
												this.Controls.Add(this.statusBar1);
												this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
												this.MinimumSize = new System.Drawing.Size(624, 368);
												this.Name = "frmMain";
												this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
												this.Text = "Scanner Code Configuration Wizard - Rel. 2.0.0.0";
												this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
												this.Load += new System.EventHandler(this.frmMain_Load);
												plMain.ResumeLayout(false);
												((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
												((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
												panel2.ResumeLayout(false);
												this.ResumeLayout(false);
											
				}
	#endregion


	private void frmMain_Load(object sender, System.EventArgs e)
											{
												// If a startup task is to be set, it goes here...
												// After this the Main form will be created and shown....
												LoadSetup();
											}

	private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
											{
												// OK or a frame close captures the tree into both
												// startCfg and lastGoodStartCfg; Cancel leaves
												// startCfg unchanged, so GetStrConfig does not see
												// the edits.
												if (OpType == EOpType.opFinish) 
													{
														startCfg = privateGetStrConfig();
														lastGoodStartCfg = startCfg;
														Console.Write("Closing with: Finish");
													}
												else 
													{
														Console.Write("Closing with: Clear");
													}
											}

	private void tvMain_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
											{
												try
													{
														// Every tree node's Tag is a SetupNode set when the
														// tree is built; a null ValueGui marks a folder,
														// which gets its own name as heading plus the
														// choose-a-subitem prompt.
														SetupNode node = (SetupNode)e.Node.Tag;
														SetupNode parentNode = null;
														if (e.Node.Parent != null) 
															{
																parentNode = (SetupNode)e.Node.Parent.Tag;
															}
													
														// guistuff
														plMain.Controls.Clear();
														plMain.Controls.Add((Control)node.ValueGui);
														plMain.Controls.Add((Control)node.EditGui);
														plMain.Controls.Add(btnClear);
														plMain.Controls.Add(btnFinish);
														plMain.Controls.Add(lblDescription);
														
														if (node.ValueGui == null) 
															{
																lblDescription.Text = node.Name;
																plMain.Controls.Add(lblPlease);
																statusBarPanel2.Text=node.Name;
															}
														else 
															{
																plMain.Controls.Remove(lblPlease);
																// For a parameter the heading is its parent's name
																// and the status bar shows name plus ToString, e.g.
																// "Level : id=12 String[On]" for a Parameter named
																// Level with id 12 and Value On.
																if (parentNode!=null) 
																	{
																		lblDescription.Text = parentNode.Name;
																	}
																statusBarPanel2.Text=node.Name+" : "+node.ToString();
															}	
														/* set fields and ranges for NUMERIC controls */ 
														node.Show();
													}
												catch (Exception ex)
													{
														MessageBox.Show(ex.Message);
													}		
											}


	private void btnFinish_Click(object sender, System.EventArgs e)
											{
												OpType = EOpType.opFinish;
												Close();
											}
	/// <summary>
	/// Tells the caller, after the form closes, whether GetStrConfig holds the tree captured by an
	/// OK or frame close.
	/// </summary>
	public bool OkClosing()
											{
												return OpType == EOpType.opFinish;
											}

	private void btnClear_Click(object sender, System.EventArgs e)
	{
		OpType = EOpType.opClear;
		Close();
	}

	/// <summary>
	/// XmlDocument whose constructor argument is handed to DeviceSetup as the description text
	/// itself; Init parses that text, and each call replaces the document's content.
	/// </summary>
	public class SetupDocument : XmlDocument
	{
			public DEVICE_SETUP.DeviceSetup TheDevice;
			public SetupDocument(string filename)
														{
															// Cleared before any parsing so external references
															// in the description are not resolved.
															XmlResolver = null;
															TheDevice = new DEVICE_SETUP.DeviceSetup(filename);
														}

			public void Init()
														{
															LoadXml(TheDevice.XMLDescription);
														}
	}

	/// <summary>
	/// Parses the description again, rebuilds tvMain and its lookup tables, then applies startCfg;
	/// if that fails, the configuration from the last OK close, else the default, is applied
	/// instead. Selecting the root at the end raises AfterSelect, which fills the right-hand panel.
	/// Any error, including an invalid description, is shown in a message box rather than thrown.
	/// </summary>
	public void LoadSetup()
														{
															try 
																{
																	TheDocument.Init();
																	ScannerSetupToTreeView(TheDocument, tvMain);


																	if (!PrivateSetStrConfig(startCfg)) 
																		{              // la configurazione non  Ok
																			startCfg = lastGoodStartCfg;
																			PrivateSetStrConfig(startCfg);
																		}

																	tvMain.Nodes[0].ImageIndex = -1; 
																	tvMain.Nodes[0].EnsureVisible();
																	tvMain.SelectedNode = tvMain.Nodes[0];
																															
																}
															catch (Exception ex)
																{
																	MessageBox.Show(ex.Message);
																}
														}

	/// <summary>
	/// Adds one tree node per child element, recursing into children whose TYPE is NODE. Each child
	/// needs NAME and TYPE attributes; an id listed in donNotShowItemsIDs skips that element and
	/// its whole subtree. A non-integer id throws from Int32.Parse outside the try, so only factory
	/// failures get the "XML Setup Not Valid" message.
	/// </summary>
	protected void ScannerParamToTreeView(XmlNode XMLParam, TreeNode parentNode)
														{
															for (int i=0; i<XMLParam.ChildNodes.Count; i++)	
																{
						
																	XmlNode node = XMLParam.ChildNodes[i];
							
																	String strNum = null;
																	if (node.Attributes.GetNamedItem("id")!=null)
																		{
																			strNum = node.Attributes.GetNamedItem("id").Value;
																		}
																	int intId;
																	if ((strNum != null) && (strNum.Length > 0) ) 
																		{
																			intId = Int32.Parse(strNum);
																			if(checkDoNotShowIDs(intId)) 
																				{
																					continue;
																				}
																		}
				
																	TreeNode newNode = new TreeNode(node.Attributes.GetNamedItem("NAME").Value);
				
																	try 
																		{
																			newNode.Tag = DEVICE_SETUP.SetupNodeFactory.Create(node, TheDocument.TheDevice);
																			// Parameters are indexed by id for
																			// XmlToParametersSetup; every other node type is
																			// indexed as a folder by its Name.
																			if (newNode.Tag is DEVICE_SETUP.Parameter)
																				{
																					AddParameterToTable(newNode.Tag as DEVICE_SETUP.Parameter);
																				}
																			else 
																				{
																					AddFolderToTable(newNode.Tag as DEVICE_SETUP.SetupNode);
																				}
																		}
																	catch(Exception ex) 
																		{
																			 throw new System.Exception("XML Setup Not Valid: " + ex.Message);
																		}
				
																	parentNode.Nodes.Add(newNode);
				
																	if (node.Attributes.GetNamedItem("TYPE").Value == "NODE")
																		{
																			ScannerParamToTreeView(node, newNode);
																		}
																}
														}

	/// <summary>
	/// Walks the tree parent first; the call on the root clears both lists first, so each build
	/// starts fresh. Nodes whose Tag is neither root, GroupNode nor Parameter land in neither list.
	/// </summary>
	void fillFoldersLIst(TreeNode treeNode) 
														{
															if (treeNode.Parent == null) 
																{
																	folderNodes.Clear();
																	leafNodes.Clear();
																}
															//parent-less node
															if ((treeNode.Parent == null) || (treeNode.Tag is GroupNode))  
																{
																	folderNodes.Add(treeNode);
																}
															//Parameters
															else if (treeNode.Tag is Parameter) 
																{
																	leafNodes.Add(treeNode);
																}
															//recursion
															for (int i = 0; i<treeNode.Nodes.Count; ++i) 
																{
																	fillFoldersLIst(treeNode.Nodes[i]);
																}
														}

	/// <summary>
	/// Compares by reference, so only nodes of the tree last passed to fillFoldersLIst count as
	/// folders.
	/// </summary>
	bool isFolder(TreeNode node) 
														{
															return (folderNodes.IndexOf(node) != -1);
														}

	/// <summary>
	/// Checks the root and all folders in blue with cascading suspended; together with
	/// checkEveryLEaf this makes every node start checked before a configuration is applied.
	/// </summary>
	void checkEveryFolder () 
														{
															suspending_BeforeCheck_event = true;
															foreach (TreeNode n in folderNodes) 
																{
																	if (isFolder(n)) 
																		{
																			checkTheNode(n, true);
																		}
																}
															suspending_BeforeCheck_event = false;
														}

	void checkEveryLEaf() 
														{
															suspending_BeforeCheck_event = true;
															foreach (TreeNode n in leafNodes) 
																{
																	checkTheNode(n, true);
																}
															suspending_BeforeCheck_event = false;
														}

	/// <summary>
	/// Checked nodes are drawn blue and unchecked ones black; only the bulk-check helpers call
	/// this, so later user checks keep their color.
	/// </summary>
	void checkTheNode(TreeNode n, bool check) 
														{
															if (check) 
																{
																	n.Checked = true;
																	n.ForeColor = Color.Blue;
																}
															else 
																{
																	n.Checked = false;
																	n.ForeColor = Color.Black;
																}
														}	

	/// <summary>
	/// Copies each SetupNode's isChecked onto its tree node, parent before children. A folder
	/// change here is not suspended, so AfterCheck cascades it over the subtree, and the children
	/// visited afterwards then get their own flags back.
	/// </summary>
	void setRightChecked(TreeNode treeNode) 
														{
															// set Right checked State
															if ((treeNode.Tag != null) &&(treeNode.Tag is SetupNode)) 
																{
																	treeNode.Checked = ((SetupNode)(treeNode.Tag)).isChecked;
																}
															for (int i = 0; i<treeNode.Nodes.Count; ++i) 
																{
																	setRightChecked(treeNode.Nodes[i]);
																}
														}

	void recursiveChecking(TreeNode treeNode, bool check)
														{
															suspending_BeforeCheck_event = true;
															inner_recursiveChecking(treeNode, check);
															suspending_BeforeCheck_event = false;
														}
	/// <summary>
	/// Sets the node and all descendants to Check, assigning only where the state differs.
	/// </summary>
	void inner_recursiveChecking(TreeNode FirstNode, bool Check)
														{
															if(FirstNode.Checked != Check)
																{	FirstNode.Checked = Check;	}
															if(FirstNode.Nodes.Count > 0)
																{
																	foreach(TreeNode n in FirstNode.Nodes) 
																		{
																			inner_recursiveChecking(n, Check);
																		}
																}
														}

	/// <summary>
	/// Sets the check on every node whose Text equals name exactly, without descending below a
	/// match.
	/// </summary>
	void setCheckToFolder(TreeNode treeNode, string name, bool check) 
														{
															if (treeNode.Text.Equals(name)) 
																{
																	treeNode.Checked = check;
																}
															else 
																{
																	for (int i = 0; i<treeNode.Nodes.Count; ++i) 
																		{
																			setCheckToFolder(treeNode.Nodes[i], name, check);
																		}
																}
														}



	/// <summary>
	/// Rebuilds tv from the document root; the root needs a NAME attribute and goes into
	/// parametersTable when its node is a Parameter, else into foldersTable. After the nodes
	/// are added, the lists are rebuilt and every folder and leaf starts checked.
	/// </summary>
	protected void ScannerSetupToTreeView(XmlDocument document,  TreeView tv)
														{
															XmlNode XMLRoot = document.DocumentElement;
															tv.BeginUpdate();
															tv.Nodes.Clear();
															// Populate the root node....
															TreeNode newNode = new TreeNode(XMLRoot.Attributes.GetNamedItem("NAME").Value);
															try 
																{
																	newNode.Tag = DEVICE_SETUP.SetupNodeFactory.Create(XMLRoot, TheDocument.TheDevice);
																	if (newNode.Tag is DEVICE_SETUP.Parameter)
																		{
																			AddParameterToTable(newNode.Tag as DEVICE_SETUP.Parameter);
																		}
																	else 
																		{
																			AddFolderToTable(newNode.Tag as DEVICE_SETUP.SetupNode);
																		}
																}
															catch(Exception ex) 
																{
																	 throw new System.Exception("XML Setup Not Valid: " + ex.Message);
																}
															tv.Nodes.Add(newNode);
					
															// Populate all other nodes...
															ScannerParamToTreeView(XMLRoot, newNode);
															tv.EndUpdate();
					
															fillFoldersLIst(tv.Nodes[0]);
					
															checkEveryFolder();
															checkEveryLEaf();
														}

	/// <summary>
	/// Serializes the current tvMain state, including user edits and checks.
	/// </summary>
	private string privateGetStrConfig()
														{
															XmlDocument xmlDoc = new XmlDocument();
															FromTreeViewToXml(tvMain.Nodes[0], null, xmlDoc);

															return xmlDoc.InnerXml;
														}

	/// <summary>
	/// Returns the constructor's default, the string given to SetStrConfig, or the tree captured on
	/// an OK close.
	/// </summary>
	public string GetStrConfig()
														{
																return startCfg;
														}

	/// <summary>
	/// Takes effect only if called before the form loads, since LoadSetup applies startCfg once on
	/// Load.
	/// </summary>
	public void SetStrConfig(string startCfg)
														{
															this.startCfg = startCfg;
														}

	private void AddParameterToTable(DEVICE_SETUP.Parameter param)
														{
															parametersTable[param.id] = param;
														}

	private void AddFolderToTable(DEVICE_SETUP.SetupNode folder)
														{
															foldersTable[folder.Name] = folder;
														}


 
	/// <summary>
	/// Parses startCfg without resolving external references and applies it to the node objects.
	/// Any exception, such as bad XML, an unknown strId, a missing strValue or strValueNum, or an
	/// unparsable strChecked, gives false; elements processed before the failure keep their new
	/// values.
	/// </summary>
	private bool PrivateSetStrConfig(string startCfg)
														{
															try 
																{
																	XmlDocument xmlDoc = new XmlDocument();
																	xmlDoc.XmlResolver = null;
																	xmlDoc.InnerXml = startCfg;
																	XmlToParametersSetup(xmlDoc.DocumentElement);
																}
															catch (Exception)
																{
																	return false;
																}
															return true;
														}

	/// <summary>
	/// FOLDER and ROOT elements set the checked flag of the folder with the same strName and
	/// recurse; any other element is read as a parameter. A strId in the hidden list is skipped;
	/// otherwise the Parameter found by strId gets strValue, strValueNum unless strParType is
	/// STRING, and strChecked, which defaults to true. Tree checks are resynced from the objects
	/// after every element, nested ones included.
	/// </summary>
	private void XmlToParametersSetup(XmlNode node)
														{
															if (node.Name.Equals("FOLDER") || node.Name.Equals("ROOT")) 
																{
																	if (node.Attributes.GetNamedItem("strName") != null) 
																		{
																			string strName = node.Attributes.GetNamedItem("strName").Value;
																			SetupNode foldernode = foldersTable[strName] as SetupNode;
																			if (foldernode != null) 
																				{
																					string strChecked = Boolean.TrueString;
																					if (node.Attributes.GetNamedItem("strChecked") != null) 
																						{
																							strChecked = node.Attributes.GetNamedItem("strChecked").Value;
																						}
																					foldernode.isChecked = Boolean.Parse(strChecked);
																				}
																		}
																	for (int i=0; i<node.ChildNodes.Count; i++)	
																		{
																			XmlNode childNode = node.ChildNodes[i];
																			XmlToParametersSetup(childNode);
																		}
																}
															else 
																{
																	string strNum = null;
																	if (node.Attributes.GetNamedItem("strId") != null) 
																		{
																			strNum = node.Attributes.GetNamedItem("strId").Value;
																		}
																	int intId;
																	if ((strNum != null) && (strNum.Length > 0) ) 
																		{
																			intId = Int32.Parse(strNum);
																			if(checkDoNotShowIDs(intId)) 
																				{
																					return;
																				}
																		}
																	String strParType = null;
																	if (node.Attributes.GetNamedItem("strParType") != null) 
																		{
																			strParType = node.Attributes.GetNamedItem("strParType").Value;
																		}
																	Boolean isString = false;
																	if (strParType != null) 
																		{
																			isString = strParType.Equals("STRING");
																		}
																	Parameter param = null;
																	if ((strNum != null) && (strNum.Length > 0) ) 
																		{
																			// A strId missing from the table leaves param null,
																			// so the next assignment throws and
																			// PrivateSetStrConfig returns false.
																			param = parametersTable[strNum] as Parameter;
																			string strValue = node.Attributes.GetNamedItem("strValue").Value;
																			param.Value = strValue;
	
																			String strValueNum;

																			if(!isString) 
																				{
																					strValueNum=node.Attributes.GetNamedItem("strValueNum").Value;
																					param.ValueNum = strValueNum;
																				}
																			string strChecked = Boolean.TrueString;
																			if (node.Attributes.GetNamedItem("strChecked") != null) 
																				{
																					strChecked = node.Attributes.GetNamedItem("strChecked").Value;
																				}
																			param.isChecked = Boolean.Parse(strChecked);
																		}
																}
															//resetta lo stato da checked/unchecked        		
															setRightChecked(tvMain.Nodes[0]);
											}
	/// <summary>
	/// Writes treeNode and its subtree as ROOT, FOLDER or PARAMETER elements, each carrying the
	/// same six string attributes that XmlToParametersSetup reads back; the root and folders get
	/// empty id, value and type fields. For example, a checked parameter with id 12 and Value On
	/// becomes a PARAMETER element with strId 12, strValue On and strChecked True, since
	/// Boolean.ToString writes True or False and Boolean.Parse reads them back. A null parent marks
	/// the root, which becomes the document element whatever its SetupNode subtype.
	/// </summary>
	private void FromTreeViewToXml(TreeNode treeNode, XmlElement parent, XmlDocument doc)
														{
															if (!(treeNode.Tag is SetupNode))
																{
																	throw new System.Exception("SetupNode expected.");
																}

															String nodeType, id, value, name, value_number, parType, isChecked;
															name = treeNode.Text;
															isChecked = treeNode.Checked.ToString();
															if (parent == null)
																{
																	//treeNode is root node
																	nodeType = "ROOT";
																	value = "";
																	id = "";
																	value_number = "";
																	parType = "";
																}
															else if (treeNode.Tag is GroupNode)
																{
																	nodeType = "FOLDER";
																	id = "";
																	value = "";
																	value_number = "";
																	parType = "";
																}
															else if (treeNode.Tag is Parameter)
																{
																	nodeType = "PARAMETER";
																	id = ((Parameter)treeNode.Tag).id;
																	value = ((Parameter)treeNode.Tag).Value;
																	parType = ((Parameter)treeNode.Tag).Type;
																	value_number = ((Parameter)treeNode.Tag).ValueNum;
																}
															else 
																{
																	throw new System.Exception("Parameter or GroupNode expected.");
																}

															XmlElement nodeElement = doc.CreateElement(nodeType);
															if (parent == null)
																{
																	//treeNode is root node
																	doc.AppendChild(nodeElement);
																}
															else 
																{
																	parent.AppendChild(nodeElement);
																}
															nodeElement.SetAttribute("strId", id);
															nodeElement.SetAttribute("strValue", value);
															nodeElement.SetAttribute("strName", name);
															nodeElement.SetAttribute("strParType", parType);
															nodeElement.SetAttribute("strValueNum", value_number);
															nodeElement.SetAttribute("strChecked", isChecked);
															for (int i = 0; i < treeNode.Nodes.Count; i++) 
																{
																	FromTreeViewToXml(treeNode.Nodes[i], nodeElement, doc);
																}
														}

	/// <summary>
	/// Builds a hidden second form from the same description and hidden IDs, loads it, then applies
	/// cfg; the result says whether cfg applied without error. Values land in that form's own
	/// objects, so this form's tree is not changed.
	/// </summary>
	public bool validateConfigurationString(string cfg)
														{
															// crea un FORM senza visualizzarlo
															// la costruzione del TREEVIEW in LoadSetup() e' suff. a validare la convenienza della configstring cfg
															frmMain dlg = new frmMain(configdescription, "dontcare", donNotShowItemsIDs); 
															dlg.LoadSetup();
															bool ret = dlg.PrivateSetStrConfig(cfg);
															dlg.Dispose();
															dlg = null;
															return ret;
														}

	/// <summary>
	/// Linear search that returns on the first matching ID.
	/// </summary>
	private bool checkDoNotShowIDs(int id)
														{
															if ((donNotShowItemsIDs == null) || (donNotShowItemsIDs.Length == 0) ) 
																{
																	return false;
																}
															for (int i=0; i<donNotShowItemsIDs.Length; i++) 
																{
																	if (donNotShowItemsIDs[i] == id) 
																		{
																			return true;
																		}						
																}
															 return false;
														}

	
	private void label4_Click(object sender, System.EventArgs e)
														{
	
														}

	private void statusBar1_PanelClick(object sender, System.Windows.Forms.StatusBarPanelClickEventArgs e)
														{
	
														}

	private void tvMain_BeforeCheck(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
														{

														}

	/// <summary>
	/// Only user changes reach the cascade: checking or unchecking a folder sets its whole subtree
	/// to match, while a parameter's change never affects its parent.
	/// </summary>
	private void tvMain_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
														{
															if (suspending_BeforeCheck_event) 
																{
																	return;
																}
															if (isFolder(e.Node)) 
																{
																	recursiveChecking(e.Node, e.Node.Checked);
																}
														}

	} //class
} // namespace  Mobile
