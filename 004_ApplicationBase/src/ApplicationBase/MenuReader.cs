/*
 * Builds TreeView nodes from an XML menu in a recursive pass, dropping entries whose Security
 * attribute lacks the caller's code.
 */
using System;
using System.Xml;
using System.Windows.Forms;
namespace ApplicationBase
{
	/// <summary>
	/// Zusammenfassung für MenuReader.
	/// </summary>
	public class MenuReader
	{
		/// <summary>
		/// Each child must be an XmlElement with Name, ID and Security attributes. With "PE" or "D"
		/// every entry is kept; any other code must appear in the Security text, and a dropped
		/// entry loses its subtree too.
		/// </summary>
		static public TreeNode[] CreateTreeViewItems(TreeNode Parent, XmlElement root, string Security)
		{
			XmlNodeList nodes = root.ChildNodes;
			TreeNode[] tnarr = new TreeNode[nodes.Count];
			int i = 0;
			foreach (XmlElement cn in nodes)
			{
				TreeNode tmp = new TreeNode(cn.Attributes["Name"].InnerText.Replace("&",""));
				string ID = cn.Attributes["ID"].InnerText;
				string tmpsecstr = cn.Attributes["Security"].InnerText;
					if(Security != "PE" && Security != "D")
						if(tmpsecstr.IndexOf(Security) == -1)
							continue;
				tmp.Tag = ID;
				tmp.ImageIndex = 0;
				tmp.SelectedImageIndex = 0;
				CreateTreeViewItems(tmp, cn, Security);
				tnarr[i++] = tmp;
			}

			// Trims to the kept count: with 3 children and 1 dropped, i is 2 and ta holds 2 nodes.
			TreeNode[] ta = new TreeNode[i];
			for(int k = 0; k < i; k++)
				ta[k] = tnarr[k];
			
			if(Parent!= null)
				Parent.Nodes.AddRange(ta);
			return ta;


		}

	}
}
