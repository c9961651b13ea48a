/*
 * Announces EMPTY_SCENE_PREPARED once started, then destroys its own game object.
 */
namespace CyviDor
{
    public class EmptyScene : UnityEngine.MonoBehaviour
    {
        private void Start()
        {
            ApplicationFacade.getInstance().SendNotification("EMPTY_SCENE_PREPARED");

            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
}
