/*
 * An empty Form subclass; it adds no members to Form.
 */
using System.Windows.Forms;

namespace Obsalin.Shared
{
    public class FrmWithCallBack : Form
    {
    }
}
