/*
 * Category variant whose XML file sits under the configured category path and whose identifier-key
 * checks and registrations go to the manager's B table.
 */
using System;
using System.Windows.Forms;
using LanneZa.Mgmt;

namespace LanneZa.BookItems {
    public class CategoryB:Category{
        public CategoryB(Container parent) : base( parent ) {
            m_strFilePath = LanneZa.Mgmt.ConfigPath.m_defPathCategory + Type + ".xml";
        }

        protected override bool _isHasIdentKey ( Mgmt.Manager manager, string strIdentKey ) {
            if ( manager.isHasIdentKeyB ( strIdentKey ) ) {
                return true;
            }
            return false;
        }

        protected override void _addIdentifierKey ( Mgmt.Manager manager, string strIdentKey, string strUPaperKey ) {
            manager.addIdentKeyB ( strIdentKey, strUPaperKey );
        }

        public override bool load(Mgmt.Manager manager){

            m_bSave = true;
            // Only books whose load returns true get their identifier key registered, paired with
            // their m_strMivaLiaKey.
            foreach ( Book book in m_listItem ) {
                if(book.load(manager) ){
                manager.addIdentKeyB ( book.m_strIdentKey, book.m_strMivaLiaKey );
                }
            }
            // Returns true even when some or all books fail to load.
            return true;

        }
    }
}
