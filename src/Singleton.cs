/*
 * Gives each MonoBehaviour subclass a static Instance set in Awake. It is null before Awake runs,
 * and each later Awake replaces it.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    //单例
    private static T m_instance;
    public static T Instance
    {
        get { return m_instance; }
    }

    protected Singleton()
    {

    }


    //当程序运行首先执行唤醒函数
    protected virtual void Awake()
    {
        m_instance = this as T;
    }
}
