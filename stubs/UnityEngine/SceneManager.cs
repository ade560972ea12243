// Unity エンジンの代役 (stand-in for the Unity engine): SceneManager, Scene, AsyncOperation
// シーンは Engine.RegisterScene で登録したもの。読み込みはフレームの終わりに行われる。
namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// 読み込まれているシーン
    /// </summary>
    public partial struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>
    /// シーンの読み込み
    /// </summary>
    public static partial class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return Engine.activeScene;
        }

        /// <summary>
        /// フレームの終わりに今のシーンと置き換える (DontDestroyOnLoad のものは残る)
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.RequestLoad(sceneName, null);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.RequestLoad(sceneBuildIndex, null);
        }

        /// <summary>
        /// LoadScene と同じで、読み込み終わると AsyncOperation.isDone になる
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.RequestLoad(sceneName, new AsyncOperation());
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return Engine.RequestLoad(sceneBuildIndex, new AsyncOperation());
        }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// 非同期のシーン読み込みの進み具合 (コルーチンで yield して待てる)
    /// </summary>
    public partial class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
