/*
 * Declares an empty internal class whose constructor does nothing.
 */
using System.Windows;

namespace LanneZa.Viewer
{
    class UViewerConstValue
    {
        public UViewerConstValue()
        {

        }
    }
}
