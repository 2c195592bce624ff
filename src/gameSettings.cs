/*
 * Applies graphics choices from UI controls. ChangeQuality picks a quality level, while
 * ChangeResolution only stores a dropdown index that SetResolution or SetFullscreen applies later.
 */
using UnityEngine;
using UnityEngine.UI;

public class gameSettings : MonoBehaviour {

    private int resolution;
    private bool screenMode = true;

    public void ChangeQuality(){
        string[] qualityNames = QualitySettings.names;
        for (int i = 0; i < qualityNames.Length; i++)
        {
            // Compares this GameObject's own name with the quality level names, so the control
            // must be named after a level.
            if(name == qualityNames[i])
            {
                QualitySettings.SetQualityLevel(i);
            }
        }
    }


    public void ChangeResolution(Dropdown item){
        resolution = item.value;
    }

    public void SetFullscreen(){
        // screenMode starts true, so the first toggle switches to windowed.
        screenMode = !screenMode;
        SetResolution();
    }

    public void SetResolution(){
        // Indexes 0 to 6 map to fixed sizes. Any other index leaves the screen unchanged.
        if(resolution == 0){
            Screen.SetResolution(800, 600, screenMode);
        } else if(resolution == 1){
            Screen.SetResolution(1024, 768, screenMode);
        } else if(resolution == 2){
            Screen.SetResolution(1136, 640, screenMode);
        } else if(resolution == 3){
            Screen.SetResolution(1280, 768, screenMode);
        } else if(resolution == 4){
            Screen.SetResolution(1680, 1024, screenMode);
        } else if(resolution == 5){
            Screen.SetResolution(1920, 1080, screenMode);
        } else if(resolution == 6){
            Screen.SetResolution(1920, 1280, screenMode);
        }
    }
}
