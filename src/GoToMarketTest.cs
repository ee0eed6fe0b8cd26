/*
 * Opens the market URL held in a WWWConfig dispatcher's data, or its EditorDammy entry when
 * running in the editor, and only logs when the chosen URL is empty.
 */
using System.Collections;
using UnityEngine;
public class GoToMarketTest : MonoBehaviour
{

    public void GoToMarket (Dispatcher dispatcher) {
      // The cast throws if the dispatcher is not a WWWConfig.
      Hashtable _hashtable = ((WWWConfig)dispatcher).data;
      string url = (string)_hashtable["MarketUrl"];
      if ( Application.isEditor )
      {

        url =(string)_hashtable["EditorDammy"];
        Debug.Log("Since this is editor, I cannot go to Android Market, so I will open: "+url);
      }

      if (url != string.Empty)
      {
        Debug.Log("Free Update is available in the market");
        Application.OpenURL(url);
        
      } 
      else 
      {
         Debug.Log("No update yet...");
      }
    }
    
}
