/*
 * Supplies the icon for each row of a tree list: a row holding a BSCase gets an icon picked from
 * the text of its Type, and any other row gets no icon.
 */
using Cysavik.Kernel;
using System.Windows.Media;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using DevExpress.Xpf.Editors.Helpers;

namespace CaseEditor.ImageSelectors
{
    internal class TreeNodeImageSelector : TreeListNodeImageSelector
    {
        public override ImageSource Select(TreeListRowData o)
        {
            BSCase nBSCase = o.Row as BSCase;

            // Rows whose data is not a BSCase return null, so they show no icon.
            if (null != nBSCase)
                return GetCaseImage(nBSCase);

            return null;
        }

        ImageSource GetCaseImage(BSCase a)
        {
            return GetImageByType(a.Type.ToString());
        }

        private ImageSource GetImageByType(string a)
        {
            ImageSource b = null;
            // Matches on the Type's ToString text: BS_BSCASE gives the case icon and BS_CASESUITE
            // gives the suite icon. Every other value falls back to the folder icon, so a case row
            // always gets an image.
            switch (a)
            {
                case "BS_BSCASE":
                    b = ImageLoadHelper.GetImageFromPackUri("pack://application:,,,/Res/Case16.png", System.Reflection.Assembly.GetExecutingAssembly());
                    break;
                case "BS_CASESUITE":
                    b = ImageLoadHelper.GetImageFromPackUri("pack://application:,,,/Res/CaseSuite16.png", System.Reflection.Assembly.GetExecutingAssembly());
                    break;
                default:
                    b = ImageLoadHelper.GetImageFromPackUri("pack://application:,,,/Res/Folder16.png", System.Reflection.Assembly.GetExecutingAssembly());
                    break;
            }

            return b;
        }
    }
}
