// Stand-in for the RegExplore registry viewer (not the real library): a plain WinForms window written from
// what this project calls. The keys are a tree (sub keys read when a key is expanded), the values of the
// selected key are listed beside it, and JumpToKey opens the tree at a key path.
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

namespace RegExplore
{
    public class MainForm : Form
    {
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Left, Width = 300 };
        private readonly ListView values = new ListView { Dock = DockStyle.Fill, View = View.Details };

        public MainForm()
        {
            Text = "Registry";
            Width = 800;
            Height = 500;
            values.Columns.Add("Name", 200);
            values.Columns.Add("Data", 350);
            Controls.Add(values);
            Controls.Add(tree);
            tree.BeforeExpand += (s, e) => LoadSubKeys(e.Node);
            tree.AfterSelect += (s, e) => ShowValues(e.Node);
            foreach (RegistryKey root in new[] { Registry.CurrentUser, Registry.LocalMachine })
            {
                tree.Nodes.Add(CreateNode(root.Name, root.Name));
            }
        }

        /// <summary>Expands the tree down to the key with this full path and selects it.</summary>
        public void JumpToKey(string keyPath)
        {
            TreeNodeCollection nodes = tree.Nodes;
            TreeNode node = null;
            foreach (string part in keyPath.Split('\\'))
            {
                node?.Expand();
                TreeNode next = nodes.Cast<TreeNode>().FirstOrDefault(n => string.Equals(n.Text, part, StringComparison.OrdinalIgnoreCase));
                if (next == null)
                {
                    break;
                }
                node = next;
                LoadSubKeys(node);
                nodes = node.Nodes;
            }
            if (node != null)
            {
                tree.SelectedNode = node;
            }
        }

        private static TreeNode CreateNode(string text, string path)
        {
            var node = new TreeNode(text) { Tag = path };
            node.Nodes.Add(new TreeNode());
            return node;
        }

        private static RegistryKey OpenKey(string path)
        {
            int separator = path.IndexOf('\\');
            string rootName = separator < 0 ? path : path.Substring(0, separator);
            RegistryKey root = rootName == Registry.LocalMachine.Name ? Registry.LocalMachine : Registry.CurrentUser;
            return separator < 0 ? root : root.OpenSubKey(path.Substring(separator + 1));
        }

        private static void LoadSubKeys(TreeNode node)
        {
            if (node.Nodes.Count != 1 || node.Nodes[0].Tag != null)
            {
                return;
            }
            node.Nodes.Clear();
            using (RegistryKey key = OpenKey((string)node.Tag))
            {
                foreach (string name in key?.GetSubKeyNames() ?? new string[0])
                {
                    node.Nodes.Add(CreateNode(name, node.Tag + "\\" + name));
                }
            }
        }

        private void ShowValues(TreeNode node)
        {
            values.Items.Clear();
            using (RegistryKey key = OpenKey((string)node.Tag))
            {
                foreach (string name in key?.GetValueNames() ?? new string[0])
                {
                    values.Items.Add(new ListViewItem(new[] { name, Convert.ToString(key.GetValue(name)) }));
                }
            }
        }
    }
}
