/*
 * Keeps checkbox states in a WinForms tree consistent after a user check: CheckControl first walks
 * up, unchecking each ancestor whose children are not all checked, then pushes the node's new
 * state down to every descendant.
 */
using System ;
using System . Windows . Forms ;

namespace torlaRia . Main . Instrument
{
    public static class TreeViewCheck
    {
        /// <summary>
        /// 设置子节点的选中等效为父几点的选中状态
        /// </summary>
        public static void CheckControl ( TreeViewEventArgs e )
        {
            // Checked changes made from code raise the event with Action Unknown, so this guard
            // keeps the recursive updates below from re-entering CheckControl.
            if ( e . Action != TreeViewAction . Unknown )
            {
                if ( e . Node != null && ! Convert . IsDBNull ( e . Node ) )
                {
                    CheckParentNode ( e . Node ) ;
                    if ( e . Node . Nodes . Count > 0 )
                    {
                        CheckAllChildNodes ( e . Node , e . Node . Checked ) ;
                    }
                }
            }
        }

        /// <summary>
        /// 改变子节点的选中状态
        /// </summary>
        /// <param name="pn">父节点</param>
        /// <param name="IsChecked">选中的ture false</param>
        private static void CheckAllChildNodes ( TreeNode pn , bool IsChecked )
        {
            // Depth-first: each child takes the state, then passes it on to its own children.
            foreach ( TreeNode mnode in pn . Nodes )
            {
                mnode . Checked = IsChecked ;
                if ( mnode . Nodes . Count > 0 )
                {
                    CheckAllChildNodes ( mnode , IsChecked ) ;
                }
            }
        }

        /// <summary>
        /// 改变父节点的状态
        /// </summary>
        private static void CheckParentNode ( TreeNode curNode )
        {
            // If any sibling, curNode included, is unchecked, the parent is unchecked and the test
            // repeats one level up; when all siblings are checked the parent is left as it is.
            bool checkedParent = true ;
            if ( curNode . Parent != null )
            {
                foreach ( TreeNode mNode in curNode . Parent . Nodes )
                {
                    if ( ! mNode . Checked )
                    {
                        checkedParent = false ;
                        break ;
                    }
                }
                if ( checkedParent )
                {
                }
                else
                {
                    curNode . Parent . Checked = false ;
                    CheckParentNode ( curNode . Parent ) ;
                }
            }
        }
    }
}
