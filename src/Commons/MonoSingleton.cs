/*
 * Keeps one shared component instance per subclass T. The instance getter returns the cached one,
 * or finds one in the scene, or creates a GameObject named after T that holds it. Awake keeps the
 * first copy it sees and destroys any later copies.
 */
using System.Threading;
using UnityEngine;

namespace Commons
{
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	private static T m_Instance;
    private static ReaderWriterLockSlim m_lock = new ReaderWriterLockSlim();
	private static string objectName;

    public static T GetInstance(){
        return instance;
    }

    public static T instance
	{
		get
		{
			// Outside play mode the getter returns null and neither searches nor creates anything.
			if (!Application.isPlaying)
			{
				return null;
			}

			if (m_Instance != null)
			{
				return m_Instance;
			}

			m_Instance = FindObjectOfType(typeof(T)) as T;

			if (m_Instance == null)
			{
				objectName = "[" + typeof(T).ToString() + "]";

                var go = new GameObject(objectName, typeof(T));

                m_Instance = go.GetComponent<T>();
			}

			return m_Instance;
		}
	}

	protected virtual void Initialize()
	{

	}

    protected virtual void Destroy()
    {

    }

	void Awake()
	{
		if (m_Instance == null)
		{
			DontDestroyOnLoad(this);
            m_Instance = this as T;

			Initialize();
		}
		else
		{
			Destroy(this);
		}
	}

	void OnDestroy()
	{
		// A duplicate removed in Awake leaves the kept instance alone.
		if (m_Instance == this)
		{
			Destroy();
            m_Instance = null;
		}
	}
}
}
