/*
 * Builds a help browser inside two host panels: a tree index of help items on one side and an HTML
 * panel showing the selected page on the other. Init must run once before SelectPage. It creates
 * the shared image list, the tree and the renderer, then fills the tree from the help roots and
 * records each node by ident. Choosing a node, whether by the user, by SelectPage or by an
 * internal link, loads that page's HTML, and the renderer's stylesheet and image requests are
 * served from the same help source. Disposing either control detaches its handlers and clears its
 * field, after which SelectPage throws.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Belsavo.Help.UI.Properties;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Tools;
using TheArtOfDev.HtmlRenderer.Core.Entities;
using TheArtOfDev.HtmlRenderer.WinForms;

namespace Belsavo.Help.UI {
    internal sealed class BelsavoHelpController : DisposableOfManaged, IBelsavoHelpController {
        /// <summary>
        /// Every page, title and image lookup uses this single language code.
        /// </summary>
        private const string Language = "en";
        /// <summary>
        /// Positions in _imageList, so these values must match the order in which CreateImageList
        /// adds the images.
        /// </summary>
        private enum ImageIndex {
            Folder = 0,
            FolderOpen = 1,
            Item = 2,
            RootItem = 3,
        }
        private readonly IBelsavoHelp _belsavoHelp;
        /// <summary>
        /// Filled by BuildIndexView and read by SwitchToNode to turn a page ident into its tree
        /// node. It is cleared when the tree is disposed.
        /// </summary>
        private readonly Dictionary<string, TreeNode> _nodesByIdent = new Dictionary<string, TreeNode>();
        private ImageList _imageList;
        private TreeView _indexView;
        private HtmlPanel _renderer;
        private IBelsavoHelpItem[] _roots;

        public BelsavoHelpController(IBelsavoHelp belsavoHelp) {
            _belsavoHelp = belsavoHelp;
        }

        protected override void DisposeManaged() {
        }

        void IBelsavoHelpController.Init(object panelIndex, object panelBrowser) {
            base.ThrowIfDisposed();
            // A second Init while either control is alive throws rather than adding another set of
            // controls to the panels. Init can only run again once both controls are disposed.
            if(_indexView != null || _renderer != null) {
                throw Exceptions.ControlsAlreadyInitialized();
            }
            
            // The image list must exist before CreateIndex, which assigns it to the tree.
            CreateImageList();
            CreateIndex(panelIndex.Casted<Control>());
            CreateBrowser(panelBrowser.Casted<Control>());

            // The roots are fetched after the controls exist, because BuildIndexView adds nodes to
            // _indexView.
            _roots = _belsavoHelp.GetRoots();
            BuildIndexView(_indexView, _roots);
        }

        void IBelsavoHelpController.SelectPage(BelsavoHelpId helpId) {
            base.ThrowIfDisposed();
            if(_indexView == null || _renderer == null) {
                throw Exceptions.ControlsNotInitialized();
            }

            // NONE, and codes that map to no page, leave the current selection and page unchanged.
            if(helpId == BelsavoHelpId.NONE) {
                return;
            }
            string ident = _belsavoHelp.GetPageFromCode(helpId);
            if(string.IsNullOrEmpty(ident)) {
                return;
            }

            // Selecting the node raises AfterSelect, which loads the page, so the renderer text is
            // not set here.
            SwitchToNode(ident);
        }

        private void CreateImageList() {
            if(_imageList != null) {
                return;
            }

            _imageList = new ImageList {
                ColorDepth = ColorDepth.Depth8Bit,
                ImageSize = new Size(16, 16),
                TransparentColor = Color.Transparent
            };
            _imageList.Images.Add(Resources.helpfolder);
            _imageList.Images.Add(Resources.helpfolderopen);
            _imageList.Images.Add(Resources.helpitem);
            _imageList.Images.Add(Resources.helproot);
        }

        private void CreateIndex(Control control) {
            // With HideSelection off, the current page's node stays highlighted while focus is in
            // the browser.
            _indexView = new TreeView {
                Dock = DockStyle.Fill,
                HideSelection = false,
                ImageIndex = 0,
                ImageList = _imageList,
                Location = new Point(0, 0),
                SelectedImageIndex = 0,
                TabIndex = 0
            };
            _indexView.AfterCollapse += TreeViewAfterCollapse;
            _indexView.AfterExpand += TreeViewAfterExpand;
            _indexView.AfterSelect += TreeViewAfterSelect;
            _indexView.Disposed += IndexViewDisposed;

            control.Controls.Add(_indexView);
        }

        private void CreateBrowser(Control control) {
            _renderer = new HtmlPanel {
                Location = new Point(0, 0),
                BackColor = Color.FromArgb(240, 240, 240),
                Dock = DockStyle.Fill,
                TabIndex = 0,
                IsContextMenuEnabled = false
            };
            _renderer.StylesheetLoad += RendererStylesheetLoad;
            _renderer.ImageLoad += RendererImageLoad;
            _renderer.LinkClicked += RendererLinkClicked;
            _renderer.Disposed += RendererDisposed;

            control.Controls.Add(_renderer);
        }

        private static void TreeViewAfterExpand(object sender, TreeViewEventArgs args) {
            HandleRecalcIcon(args.Node);
        }

        private static void TreeViewAfterCollapse(object sender, TreeViewEventArgs args) {
            HandleRecalcIcon(args.Node);
        }

        private void TreeViewAfterSelect(object sender, TreeViewEventArgs args) {
            HandleSelectionChanged(args.Node);
        }

        private void IndexViewDisposed(object sender, EventArgs e) {
            _indexView.AfterCollapse -= TreeViewAfterCollapse;
            _indexView.AfterExpand -= TreeViewAfterExpand;
            _indexView.AfterSelect -= TreeViewAfterSelect;
            _indexView.Disposed -= IndexViewDisposed;

            // A null field makes SelectPage throw ControlsNotInitialized. The node map is cleared
            // because its nodes belonged to the disposed tree.
            _indexView = null;
            _nodesByIdent.Clear();
        }

        private void RendererDisposed(object sender, EventArgs e) {
            _renderer.StylesheetLoad -= RendererStylesheetLoad;
            _renderer.ImageLoad -= RendererImageLoad;
            _renderer.LinkClicked -= RendererLinkClicked;
            _renderer.Disposed -= RendererDisposed;

            _renderer = null;
        }

        private static void HandleRecalcIcon(TreeNode node) {
            // The first top-level node always gets RootItem. Other nodes with children get Folder
            // or FolderOpen depending on whether they are expanded, and leaves get Item. For
            // example, a collapsed second root with two children gets index 0.
            int CalcImageIndex(IBelsavoHelpItem item, bool expanded, bool rootItem) {
                if(rootItem) {
                    return (int)ImageIndex.RootItem;
                }
                if(item.Items != null && item.Items.Length > 0) {
                    return expanded ? (int)ImageIndex.FolderOpen : (int)ImageIndex.Folder;
                }
                return (int)ImageIndex.Item;
            }

            // Both indexes are set so the icon does not change when the node is selected.
            node.ImageIndex = node.SelectedImageIndex = CalcImageIndex((IBelsavoHelpItem)node.Tag, node.IsExpanded, node.Parent == null && node.Index == 0);
        }

        private void HandleSelectionChanged(TreeNode node) {
            string ident = ((IBelsavoHelpItem)node.Tag).Ident;
            // Setting Text replaces the whole rendered document with the page's HTML.
            _renderer.Text = _belsavoHelp.GetPage(Language, ident);
        }

        private void BuildIndexView(TreeView indexView, IBelsavoHelpItem[] items) {
            BuildIndexView(indexView.Nodes, items);
        }

        /// <summary>
        /// Builds depth-first. Each node is added to its collection before HandleRecalcIcon runs,
        /// because the root test reads node.Index and node.Parent.
        /// </summary>
        private void BuildIndexView(TreeNodeCollection indexViewNodes, IBelsavoHelpItem[] items) {
            foreach(IBelsavoHelpItem item in items) {
                TreeNode node = new TreeNode {
                    Text = _belsavoHelp.GetPageTitle(Language, item.Ident),
                    Tag = item
                };
                indexViewNodes.Add(node);
                HandleRecalcIcon(node);
                // Dictionary.Add throws on an ident that repeats anywhere in the tree, leaving the
                // tree partly built.
                _nodesByIdent.Add(item.Ident, node);

                if(item.Items != null && item.Items.Length > 0) {
                    BuildIndexView(node.Nodes, item.Items);
                }
            }
        }

        private void RendererStylesheetLoad(object sender, HtmlStylesheetLoadEventArgs e) {
            e.SetStyleSheet = _belsavoHelp.GetStyleSheet(e.Src);
        }

        private void RendererImageLoad(object sender, HtmlImageLoadEventArgs e) {
            // The stream is left open, as Image.FromStream needs it for the image's lifetime.
            e.Callback(Image.FromStream(new MemoryStream(_belsavoHelp.GetImage(Language, e.Src)), false, true));
        }

        private void RendererLinkClicked(object sender, HtmlLinkClickedEventArgs e) {
            // A link containing a colon, such as "http:" or "mailto:", is not marked handled, so
            // the panel's default handling applies.
            if(e.Link.Contains(":")) {
                // Handle whole external links by the app.
                return;
            }

            e.Handled = true;
            string ident, element;
            // Splits "page#anchor". For example, "intro#setup" gives ident "intro" and element
            // "setup", while a plain "intro" gives no scroll.
            int index = e.Link.IndexOf('#');
            if(index >= 0) {
                ident = e.Link.Substring(0, index);
                element = e.Link.Substring(index + 1);
            } else {
                ident = e.Link;
                element = null;
            }

            SwitchToNode(ident);
            if(element != null) {
                // The scroll runs after SwitchToNode has possibly loaded the new page, so it
                // targets the element in whichever page is showing.
                _renderer.ScrollToElement(element);
            }
        }
        private void SwitchToNode(string ident) {
            TreeNode node;
            // An unknown ident is ignored. The node's own TreeView is used to select it.
            if(_nodesByIdent.TryGetValue(ident, out node)) {
                // Node already exists, just select.
                node.TreeView.SelectedNode = node;
                return;
            }
        }
    }
}
