using UnityEngine;
using System.Collections;

public class IntroMoviePlayer : MonoBehaviour
{
    #region variable
    [SerializeField]
    private string movieFileName;
    [SerializeField]
    private GameObject originalSplash;
    AsyncOperation async;

    #endregion

    #region Play Video

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {

        // StartCoroutine runs LoadPlugins up to its first yield at once, so async is assigned
        // before ActivateScene reads it.
        StartCoroutine(LoadPlugins());

        StartCoroutine(PlayIntroMovie());
        // Activation is allowed in the same Awake, so Plugins can replace this scene as soon as it
        // finishes loading.
        ActivateScene();
    }

    /// <summary>
    /// Loads the plugins scene without activating it
    /// </summary>
    /// <returns>The plugins.</returns>
    IEnumerator LoadPlugins()
    {
        //load sctipting pluggins scene Coroutine 
        async = Application.LoadLevelAsync("Plugins");
        // Holds the loaded scene back until allowSceneActivation is set to true.
        async.allowSceneActivation = false;
        yield return async;
    }
    /// <summary>
    /// Plays the intro movie.
    /// </summary>
    /// <returns>The intro movie.</returns>
    IEnumerator PlayIntroMovie()
    {
        //get the input of movie file name
        if (!movieFileName.Contains(".mp4"))
        {
            // Adds the extension only when it is missing, so "intro" becomes "intro.mp4".
            movieFileName = movieFileName.Insert(movieFileName.Length, ".mp4");
        }
        //play the movie 
        Handheld.PlayFullScreenMovie(movieFileName, Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFill);
        // easy splash
         originalSplash.SetActive(true);
        // wait for the video to start
        yield return new WaitForEndOfFrame();

        yield return new WaitForEndOfFrame();

    }
    #endregion
    /// <summary>
    /// Activates the scene.
    /// </summary>
    void ActivateScene()
    {
        async.allowSceneActivation = true;
    }
}
