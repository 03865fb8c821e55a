/*
 * On Awake, picks a quality level by device memory: below 1536 MB it selects the level named
 * HalfRes, otherwise FullRes, searching QualitySettings.names for an exact match.
 */
using UnityEngine;

public class Quality : MonoBehaviour {
    public string[] names;
  
    void Awake(){
        names = QualitySettings.names;
        if (SystemInfo.systemMemorySize < 1536)
        {
            
            for (int i = 0; i < names.Length; i++)
            {
                
                if (names[i].Equals("HalfRes"))
                {
                    
                    // Passing true applies expensive changes at once; if no name matches, the
                    // level is left unchanged.
                    QualitySettings.SetQualityLevel(i, true);
                }

                Debug.Log("Unity: QualitySettings: HalfRes");
            } 


        }
        else
        {
            for (int i = 0; i < names.Length; i++)
            {
                
                if (names[i].Equals("FullRes"))
                {
                    
                    QualitySettings.SetQualityLevel(i, true);
                }

                Debug.Log("Unity: QualitySettings: FullRes");

            } 
        }
    }
}
