using System.Windows.Forms;

namespace Rectangles
{
    /// <summary>
    /// The hint shown over the program's controls.
    /// </summary>
    public class MyTooltip : ToolTip
    {
    }
}
