// Stand-in for Unity's post-processing stack: the camera component, which changes nothing.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour
    {
    }
}
