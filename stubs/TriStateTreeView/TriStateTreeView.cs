// Stand-in for RikTheVeggie.TriStateTreeView, an outside control that can't be had here: a small
// TreeView whose node check boxes take three states (unchecked, checked, mixed). Checking a node
// checks its children, and a parent follows its children. Only what ViewWave's OptionDialog uses
// (a TreeView's own members and its AfterCheck event for every node that changes).
using System.Drawing;
using System.Windows.Forms;

namespace RikTheVeggie
{
    public class TriStateTreeView : TreeView
    {
        private const int Unchecked = 0, Checked = 1, Mixed = 2;
        private int updating;

        public TriStateTreeView()
        {
            // The check boxes are state images (index 0, 1, 2), so the mixed state can be shown.
            StateImageList = new ImageList();
            StateImageList.ImageSize = new Size(16, 16);
            for (int i = Unchecked; i <= Mixed; i++)
            {
                Bitmap bmp = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    Rectangle rect = new Rectangle(2, 2, 13, 13);
                    if (i == Mixed) ControlPaint.DrawMixedCheckBox(g, rect, ButtonState.Checked);
                    else ControlPaint.DrawCheckBox(g, rect, i == Checked ? ButtonState.Checked : ButtonState.Normal);
                }
                StateImageList.Images.Add(bmp);
            }
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (updating > 0) return;

            // The children take the node's state, each raising AfterCheck; then every parent
            // follows its children.
            updating++;
            SetChildren(e.Node.Nodes, e.Node.Checked);
            UpdateStates(Nodes);
            updating--;
        }

        // New nodes get their state images when the tree is shown, selected or expanded.
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            RefreshStates();
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            RefreshStates();
        }

        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);
            RefreshStates();
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            // The state image lies just left of the node's text.
            if (e.Button == MouseButtons.Left && e.X < e.Node.Bounds.Left && e.X >= e.Node.Bounds.Left - 16)
            {
                Toggle(e.Node);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Space && SelectedNode != null)
            {
                Toggle(SelectedNode);
            }
        }

        // A checked node is unchecked; an unchecked or mixed one is checked.
        private void Toggle(TreeNode node)
        {
            node.Checked = node.StateImageIndex != Checked;
        }

        private void RefreshStates()
        {
            if (updating > 0) return;
            updating++;
            UpdateStates(Nodes);
            updating--;
        }

        private void SetChildren(TreeNodeCollection nodes, bool check)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Checked != check) node.Checked = check;
                SetChildren(node.Nodes, check);
            }
        }

        // Sets each node's state image from its children and returns the state of the collection.
        private int UpdateStates(TreeNodeCollection nodes)
        {
            int all = -1;
            foreach (TreeNode node in nodes)
            {
                int state = node.Nodes.Count == 0 ? (node.Checked ? Checked : Unchecked) : UpdateStates(node.Nodes);
                if (node.Nodes.Count > 0 && node.Checked != (state == Checked)) node.Checked = state == Checked;
                if (node.StateImageIndex != state) node.StateImageIndex = state;
                all = (all < 0 || all == state) ? state : Mixed;
            }
            return all;
        }
    }
}
