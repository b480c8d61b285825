/*
 * On Awake, when CONTROLLER.isgreedyEnbaled is false, removes from this GameObject every
 * MonoBehaviour whose runtime type name is GreedyGame.Runtime.Units.SharedNativeUnit, matching by
 * name string so that type is not referenced directly.
 */
using UnityEngine;

public class RemoveGreedySharedAdUnit : MonoBehaviour
{
    public RemoveGreedySharedAdUnit()
    {
    
    }
    void Awake(){                
        if (!CONTROLLER.isgreedyEnbaled)
        {
            var components = this.gameObject.GetComponents<MonoBehaviour>();
            var typeString = "";
            foreach (var component in components)
            {
                typeString = component.GetType().ToString();
                if (typeString == "GreedyGame.Runtime.Units.SharedNativeUnit")
                {
                    Destroy(component);
                }
            }
        }
    }
}
