using UnityEngine;

namespace net.evtanex.Singleton {
    /// <summary>
    /// Finds the scene's T, else makes one on a new object, and elects it once.
    /// </summary>
    public static class Singleton<T> where T : SingletonBase {
        private static T instance;

        public static T Instance {
            get {
                if (instance == null) {
                    instance = Object.FindObjectOfType<T>();
                    if (instance == null) {
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                    instance.Elect();
                }
                return instance;
            }
        }
    }
}
