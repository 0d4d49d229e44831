using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace eCTDTool
{
    public partial class frmMain : Form
    {
        public enum ViewMode
        {
            Edit,
            View,
            Cumulative
        }

        /// <summary>
        /// Open main windows, and those of them in Edit mode.
        /// </summary>
        public static int Count { get; private set; }
        public static int EditModeCount { get; private set; }

        eCTDDocument ectdDoc;
        ViewMode viewMode;

        public frmMain(eCTDDocument ectdDoc, ViewMode viewMode)
        {
            InitializeComponent();
            this.ectdDoc = ectdDoc;
            this.viewMode = viewMode;
            Count++;
            if (viewMode == ViewMode.Edit) EditModeCount++;
            this.FormClosed += (s, e) =>
            {
                Count--;
                if (viewMode == ViewMode.Edit) EditModeCount--;
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The file's icon from the shell, or null when it has none.
        /// </summary>
        public static Icon GetFileIcon(string path)
        {
            return null;
        }

        private void mnuSave_Click(object sender, EventArgs e)
        {
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
        }

        private void mnuEdit_DropDownOpening(object sender, EventArgs e)
        {
        }

        private void mnuView_DropDownOpening(object sender, EventArgs e)
        {
        }

        private void mnuExpandAll_Click(object sender, EventArgs e)
        {
        }

        private void mnuCollapseAll_Click(object sender, EventArgs e)
        {
        }

        private void mnuGroupTitle_Click(object sender, EventArgs e)
        {
        }

        private void mnuInfoPanel_Click(object sender, EventArgs e)
        {
        }

        private void aboutECTDTool_Click(object sender, EventArgs e)
        {
        }

        private void tbtnSave_Click(object sender, EventArgs e)
        {
        }

        private void tabViews_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void treeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }

        private void treeView_DragDrop(object sender, DragEventArgs e)
        {
        }

        private void treeView_DragEnter(object sender, DragEventArgs e)
        {
        }

        private void treeView_DragOver(object sender, DragEventArgs e)
        {
        }

        private void treeView_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void contextMenuStripTree_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void mnuUndoDocument_Click(object sender, EventArgs e)
        {
        }

        private void mnuSuspendDocument_Click(object sender, EventArgs e)
        {
        }

        private void mnuReplaceMultiple_Click(object sender, EventArgs e)
        {
        }

        private void mnuReuse_Click(object sender, EventArgs e)
        {
        }

        private void openToolStripMenuItem1_Click(object sender, EventArgs e)
        {
        }

        private void tabSingleView_Enter(object sender, EventArgs e)
        {
        }

        private void cmbSequence_SelectedValueChanged(object sender, EventArgs e)
        {
        }

        private void tbtnM1_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void tbtnM1_Click(object sender, EventArgs e)
        {
        }

        private void tbnExpandAll_Click(object sender, EventArgs e)
        {
        }

        private void tbnCollapseAll_Click(object sender, EventArgs e)
        {
        }

        private void tbtnGroupTitle_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void tbtnInfoPanel_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void listLifecycles_Resize(object sender, EventArgs e)
        {
        }

        private void listProperties_DoubleClick(object sender, EventArgs e)
        {
        }

        private void listProperties_Resize(object sender, EventArgs e)
        {
        }

        private void documentListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
        }

        private void documentListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
        }

        private void documentListView_DragDrop(object sender, DragEventArgs e)
        {
        }

        private void documentListView_DragEnter(object sender, DragEventArgs e)
        {
        }

        private void documentListView_DoubleClick(object sender, EventArgs e)
        {
        }

        private void contextMenuStripDocumentList_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuSave;
        private System.Windows.Forms.ToolStripSeparator mnuSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnuGenerateECTD;
        private System.Windows.Forms.ToolStripSeparator mnuSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mnuExit;
        private System.Windows.Forms.ToolStripMenuItem mnuEdit;
        private System.Windows.Forms.ToolStripMenuItem mnuEditECTDExtension;
        private System.Windows.Forms.ToolStripMenuItem mnuEditReview;
        private System.Windows.Forms.ToolStripMenuItem mnuEditRepeatedStructureKeywords;
        private System.Windows.Forms.ToolStripMenuItem mnuStudyKeywords;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mnuAddSubmissionUnit;
        private System.Windows.Forms.ToolStripMenuItem mnuView;
        private System.Windows.Forms.ToolStripMenuItem mnuViewOtherSubmission;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem mnuKeywordDefinition;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem mnuExpandAll;
        private System.Windows.Forms.ToolStripMenuItem mnuCollapseAll;
        private System.Windows.Forms.ToolStripMenuItem mnuGroupTitle;
        private System.Windows.Forms.ToolStripMenuItem mnuInfoPanel;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem aboutECTDToolToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton tbtnSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tbtnEditeCTDExtension;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripButton tbtnEditReview;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripButton tbtnKeywordDefinition;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripButton tbtnEditRepeatedKeywords;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton tbtnAddSubmissionUnit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton tbtnExport;
        private System.Windows.Forms.SplitContainer splitContainerWhole;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.TabControl tabViews;
        private System.Windows.Forms.TabPage tabCurrentView;
        private eCTDTool.eCTDTreeView treeView;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripTree;
        private System.Windows.Forms.ToolStripMenuItem mnuUndoDocument;
        private System.Windows.Forms.ToolStripSeparator mnuSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuSuspendDocument;
        private System.Windows.Forms.ToolStripMenuItem mnuReplaceMultiple;
        private System.Windows.Forms.ToolStripMenuItem mnuReuse;
        private System.Windows.Forms.ToolStripMenuItem mnuAddRepeatable;
        private System.Windows.Forms.ToolStripSeparator mnuSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenDocument;
        private System.Windows.Forms.ImageList stateImageList;
        private System.Windows.Forms.TabPage tabCumulativeView;
        private eCTDTool.eCTDTreeView treeViewCumulative;
        private System.Windows.Forms.TabPage tabSingleView;
        private eCTDTool.eCTDTreeView treeViewSingle;
        private System.Windows.Forms.Panel panelSubmissionInfo;
        private System.Windows.Forms.ComboBox cmbSequence;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtSubmissionUnitExtension;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtSubmissionExtension;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtApplicationExtension;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txteCTDReceiptNumber;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ToolStrip toolStripTree;
        private System.Windows.Forms.ToolStripButton tbtnM1;
        private System.Windows.Forms.ToolStripButton tbtnM2;
        private System.Windows.Forms.ToolStripButton tbtnM3;
        private System.Windows.Forms.ToolStripButton tbtnM4;
        private System.Windows.Forms.ToolStripButton tbtnM5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tbnExpandAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton tbnCollapseAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton tbtnGroupTitle;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripButton tbtnInfoPanel;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel formPanel;
        private System.Windows.Forms.TabControl tabLifecycles;
        private System.Windows.Forms.TabPage tabFileLifecycles;
        private System.Windows.Forms.ListView listLifecycles;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.Button btnStudyKeyword;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView listProperties;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ImageList propertyImageList;
        private System.Windows.Forms.ListView documentListView;
        private System.Windows.Forms.ColumnHeader CoUCode;
        private System.Windows.Forms.ColumnHeader Sequence;
        private System.Windows.Forms.ColumnHeader GroupTitle;
        private System.Windows.Forms.ColumnHeader PriorityNumber;
        private System.Windows.Forms.ColumnHeader DocumentTitle;
        private System.Windows.Forms.ColumnHeader OutputFilename;
        private System.Windows.Forms.ColumnHeader DocumentID;
        private System.Windows.Forms.ColumnHeader SHA256;
        private System.Windows.Forms.ColumnHeader FileSize;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripDocumentList;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ImageList smallImageListForDocumentList;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lblFocusNode;
        private System.Drawing.SizeF AutoScaleDimensions;
        private System.Drawing.Size ClientSize;
    }
}
