/*
 * Awake keeps the latest instance in Inst; Materials lists material records, each identified by
 * id.
 */
using UnityEngine;

public class InventoryMgr : MonoBehaviour {
    [System.Serializable]
    public class Record {
        public string id;
    }

    public static InventoryMgr Inst;

    public Record[] Materials;

    void Awake() {
        Inst = this;
    }
}
