/*
 * Declares an empty public class with no fields or methods.
 */
using System.Windows.Forms;

namespace LanneZa.Login
{
    public class Data9Biscuit
    {
    }

}
