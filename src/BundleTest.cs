/*
 * Logs the id of each material record in InventoryMgr at start.
 */
using UnityEngine;
public class BundleTest : MonoBehaviour
{
   void Start () 
   {
      foreach (InventoryMgr.Record _record in InventoryMgr.Inst.Materials)
      {
        Debug.Log("Mat: " + _record.id);
      }
   }
   
}
