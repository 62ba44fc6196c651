using UnityEngine;

/// <summary>
/// Lazily created singleton for a MonoBehaviour; an object it has to create survives scene loads.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T: MonoBehaviour
{
    private static T s_Instance;

    private static bool s_IsDestroyed = false;

    public static T Instance
    {
        get
        {
            // Ошибка в Unity: при закрытии Edit->Play Mode последний вызов Instance создает «фантомный» объект,
            // соответствующий результату предшествующего вызова Instance. Чтобы избежать этого, сделаем проверку,
            // что объект уже был создан и был удален.
            if (s_IsDestroyed)
                return null;

            if (s_Instance == null)
            {
                // An instance already in the scene is preferred; a new GameObject named after T is
                // made only when none exists.
                s_Instance = FindObjectOfType(typeof(T)) as T;
                if (s_Instance == null)
                {
                    GameObject singletonObject = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(singletonObject);

                    s_Instance = (T)singletonObject.AddComponent(typeof(T));
                }
            }

            return s_Instance;
        }
    }

    protected virtual void OnDestroy()

    {
        // Объект был удален. Отметим this. Проверка запускается в Instance
        if(s_Instance)
        {
            Destroy(s_Instance);
        }
        s_Instance = null;
        // Nothing clears this flag, so Instance returns null for the rest of the session.
        s_IsDestroyed = true;
    }

    public bool IsLive()
    {
        return !s_IsDestroyed;
    }
}
