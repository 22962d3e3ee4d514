// Stand-in for Unity UI: the layout groups and RectOffset (values only; no layout is computed).
namespace UnityEngine
{
    public class RectOffset
    {
        public int left;
        public int right;
    }
}

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : MonoBehaviour
    {
        public RectOffset padding = new RectOffset();
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint
        {
            Flexible,
            FixedRowCount
        }

        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
        public Constraint constraint;
        public int constraintCount = 2;
    }

    public class HorizontalLayoutGroup : LayoutGroup
    {
        public float spacing;
    }
}
