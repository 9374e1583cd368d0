/*
 * Opens Android store pages: a publisher search whose name is picked from this app's bundle
 * identifier, or this app's own details page. The identifier is read once in Awake.
 */
using UnityEngine;

public class URLButton : MonoBehaviour
 {
     
     private string bundle;
     private string companyName;
     
     void Awake()
     {
         bundle = Application.bundleIdentifier;
     }
     
     void SetCompanyName()
     {
         // The prefix runs up to the second dot, e.g. com.a.b.c gives com.a. With fewer than two
         // dots the second IndexOf returns -1 and Substring throws.
         var prefix = bundle.Substring(0, bundle.IndexOf('.', bundle.IndexOf('.') + 1)); 
         switch (prefix)
         {
             case("com.evrotro"):
                 companyName = "Example+Studio+One";
             break;
             case("com.sellatia"):
                 companyName = "Example+Studio+Two";
             break;
             case("com.zalteza"):
                 companyName = "Example+Studio+Three";
             break;
             case("com.renvezo"):
                 companyName = "Example+Studio+Four";
             break;
             case("com.bridavan"):
                 companyName = "Example+Studio+Five";
             break;
             // An unknown prefix leaves companyName unchanged, null on first use, so the search
             // query ends right after pub:.
             default:
                 break;
         } 
     }
     
     public void FreeGamesBtn()
     {
         SetCompanyName();
         if(Debug.isDebugBuild)
         Debug.Log(companyName);
         Application.OpenURL("market://search?q=pub:" + companyName);
     }
     
     public void RateUs() 
     {
         if(Debug.isDebugBuild)
             Debug.Log(bundle);
         Application.OpenURL("market://details?id=" + bundle);
     }
     
}
