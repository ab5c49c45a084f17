// Stand-in for Unity's Application, Debug, Camera, Social, Sprite and the inspector attributes (not
// Unity's code): scene loads go through Engine.Scenes, logs go to standard output.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>
        /// At the end of this frame the scene's objects are replaced by those its builder makes.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation operation = new AsyncOperation();
            Engine.s_pendingScenes.Add(new System.Collections.Generic.KeyValuePair<string, AsyncOperation>(name, operation));
            return operation;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The enabled Camera on the first active object tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject gameObject in Engine.s_objects)
                {
                    Camera camera = gameObject.tag == "MainCamera" && gameObject.activeInHierarchy ? gameObject.GetComponent<Camera>() : null;
                    if (camera != null && camera.enabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// A ray from the camera moved by the point, one unit a pixel, along the camera's forward.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 origin = transform.position;
            return new Ray(new Vector3(origin.x + pos.x, origin.y + pos.y, origin.z), transform.forward);
        }
    }

    public class Sprite : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public static class Social
    {
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }
}
