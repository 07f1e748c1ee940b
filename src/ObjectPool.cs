using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
    /// <summary>
    /// 单例
    /// </summary>
    public static ObjectPool instance;

    /// <summary>
    /// 对象池 缓存池 数据集合
    /// </summary>
    private Dictionary<string,Queue<GameObject>> pool;


    /// <summary>
    /// maxCount属性   最大个数
    /// </summary>
    int maxCount = int.MaxValue;//赋成最大value
    /// <summary>
    /// Set values are clamped to 0 or more. With 0, every PutObject destroys the object instead of
    /// pooling it.
    /// </summary>
    public int MaxCount
    {
        get { return maxCount; }
        set { maxCount = Mathf.Clamp(value, 0, int.MaxValue); }
    }



    private void Awake()
    {
        instance = this;
        // The pool is created in Awake, so GetObject, PutObject and Preload fail before Awake has
        // run.
        pool = new Dictionary<string, Queue<GameObject>>();
    }


    /// <summary>
    /// pool    1.查存在与否    2.有没有
    /// </summary>
    public GameObject GetObject(GameObject go, Vector3 position, Quaternion rotation, Transform parent, Space space = Space.World)
    {
        //判断是否存在 对象池 缓存池 数据集合
        if (!pool.ContainsKey(go.name))
        {
            // Pools are keyed by prefab name. Instances are renamed to that name so PutObject can
            // find their queue.
            pool.Add(go.name, new Queue<GameObject>());
        }

        //存储的是否有对象 取出来
        if (pool[go.name].Count == 0)
        {
            //实例化 
            GameObject goo = Instantiate(go, position, rotation, parent);
            // Without this rename, Unity's "(Clone)" suffix would send the object to a queue that
            // does not exist.
            goo.name = go.name;
            return goo;
        }
        else
        {
            GameObject goo = pool[go.name].Dequeue();
            goo.SetActive(true);
            // Only reused objects honour space. New instances are always placed in world space;
            // both go under the given parent.
            goo.transform.parent = parent;
            if (space == Space.World)
            {
                goo.transform.position = position;
            }
            else
            {
                goo.transform.localPosition = position;
            }
            goo.transform.rotation = rotation;
            return goo;
        }
    }


    public void PutObject(GameObject go, float t)
    {
        //超出最大个数   直接给销毁
        if (pool[go.name].Count >= MaxCount)
        {
            // Overflow objects are destroyed after delay t, but pooled objects are hidden at once
            // and t is ignored.
            Destroy(go,t);
        }
        else
        {
            //隐藏 入队
            go.SetActive(false);
            // pool[go.name] throws for a name never seen by GetObject or Preload.
            pool[go.name].Enqueue(go);
        }
    }


    /// <summary>
    /// 预加载
    /// </summary>
    public void Preload(GameObject go,int number,Transform parent)
    {
        if (!pool.ContainsKey(go.name))
        {
            pool.Add(go.name, new Queue<GameObject>());
        }
        for (int i = 0; i < number; i++)
        {
            // Preloaded objects get no position or rotation and start inactive. GetObject sets
            // position and rotation when they are handed out.
            GameObject goo = Instantiate(go, parent);
            goo.name = go.name;
            goo.SetActive(false);
            //入对
            pool[go.name].Enqueue(goo);
        }
    }

}
