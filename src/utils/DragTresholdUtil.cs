using UnityEngine.EventSystems;
using UnityEngine;

namespace calrabex.utils{
    public class DragTresholdUtil:MonoBehaviour {
        
        void Start () {
            //Prevent mouse click being over sensitive on touch screens
            var threshold = EventSystem.current.pixelDragThreshold;

            // Scales the threshold from a 160 dpi baseline: a threshold of 10 at 480 dpi becomes
            // 30. Max keeps it from shrinking on low-dpi screens or when dpi is reported as 0.
            EventSystem.current.pixelDragThreshold = Mathf.Max( 
                        threshold, 
                        (int)( threshold * UnityEngine.Screen.dpi / 160.0f ));
        }
    }
}
