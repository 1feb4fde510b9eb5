using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Object pools keyed by PoolKey. Each pool clones one template; despawned objects are
/// deactivated and kept under the pool root until they are popped again.
/// </summary>
public static class PoolManagerUtils
{
    public enum PoolKey
    {
        ImageRoot
    }

    class Pool
    {
        public GameObject Template;
        public Stack<GameObject> Idle = new Stack<GameObject>();
    }

    static Transform root;
    static Dictionary<PoolKey, Pool> Dic_Pool = new Dictionary<PoolKey, Pool>();

    /// <summary>
    /// Called once at game start (GameManager.Awake), before any pool is created: makes a fresh
    /// pool root and forgets the pools of an earlier load.
    /// </summary>
    public static void Init()
    {
        Dic_Pool.Clear();
        root = new GameObject("PoolManagerUtils").transform;
    }

    /// <summary>
    /// Registers the template of a pool. A template that sits in the scene is hidden, so it does
    /// not show as a stray item; its clones are activated when popped.
    /// </summary>
    public static void CreatePrefabPool(PoolKey key, GameObject prefab)
    {
        Pool _pool = new Pool();
        _pool.Template = prefab;
        Dic_Pool[key] = _pool;
        prefab.SetActive(false);
    }

    /// <summary>
    /// Returns an active object from the pool: a despawned one if there is one, otherwise a new
    /// clone of the template. The caller parents it where it is needed.
    /// </summary>
    public static GameObject PopPrefab(PoolKey key)
    {
        Pool _pool = Dic_Pool[key];
        GameObject _obj = null;
        // Objects destroyed while pooled (for example with their parent) are skipped.
        while (_obj == null && _pool.Idle.Count > 0)
        {
            _obj = _pool.Idle.Pop();
        }
        if (_obj == null)
        {
            _obj = Object.Instantiate(_pool.Template, root);
            _obj.name = _pool.Template.name;
        }
        _obj.SetActive(true);
        return _obj;
    }

    /// <summary>
    /// Gives an object back to its pool: it is deactivated and parked under the pool root.
    /// </summary>
    public static void PushPrefab(PoolKey key, GameObject obj)
    {
        obj.SetActive(false);
        obj.transform.SetParent(root, false);
        Dic_Pool[key].Idle.Push(obj);
    }
}
