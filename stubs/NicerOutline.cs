// Stand-in for Unity UI Extensions' NicerOutline: only the outline colour that scripts animate.
namespace UnityEngine.UI.Extensions;

public class NicerOutline : MonoBehaviour
{
    public Color effectColor = new Color(0, 0, 0, 1);
}
