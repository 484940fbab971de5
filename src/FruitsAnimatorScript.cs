/*
 * Forwards SendToPool to the WinSymbol on this object or a parent, found once in Awake.
 */
using UnityEngine;

public class FruitsAnimatorScript : MonoBehaviour {
    private WinSymbol winSymbolScript;
    // Use this for initialization
    private void Awake()
    {
       winSymbolScript = GetComponentInParent<WinSymbol>();
    }

    void SendToPool() {
        winSymbolScript.SendToPool();
    }
}
