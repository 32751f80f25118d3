/*
 * Button handlers for the start menu: each one switches scene through SceneControl and then
 * reports the same action name to the Android side through CallAndroid. Quit reports, shows the quit
 * dialog and does not change scene.
 */
using UnityEngine;

using UnityEngine.UI;
    
   
    public class StartUiEvent: MonoBehaviour
     {
     [SerializeField]
       GameObject quitCanvas;
           
         
      public void LoadGame()
        {
           SceneControl.LoadGame();
            Singleton<CallAndroid>.GetInstance.CallingAndroid("LoadGame");
        }
       public void  LoadStore()
        {
            SceneControl.LoadStore();
            Singleton<CallAndroid>.GetInstance.CallingAndroid("LoadStore");
        }
        public void Quit()
        {
          
            Singleton<CallAndroid>.GetInstance.CallingAndroid("Quit");
            Instantiate(quitCanvas);
        }
  }
