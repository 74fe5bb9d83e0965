/*
 * Singleton pool keyed by GameObject name. setPools fills an inactive queue with Count copies of
 * each configured prefab. instantiatePool dequeues a copy, or instantiates one when the queue is
 * empty, then activates it and calls IPoolable.Init. Release calls IPoolable.Release, deactivates
 * the object and queues it under its name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public interface IPoolable
{
    void Init();
    void Release();
}

public class ObjectPoolManager : MonoBehaviour
{
    public static ObjectPoolManager Instance {get;private set;}
    private Dictionary<string, Queue<GameObject>> _poolDictionary = new Dictionary<string, Queue<GameObject>>();

    [SerializeField] private List<pool> pools;

    //싱글톤
    public void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void Start()
    {
        setPools();
    }

    //풀링할 오브젝트 설정
    public void setPools()
    {
        foreach (var pool in pools)
        {
            string key = pool.prefab.name;
            // Dictionary.Add throws if two configured prefabs share a name.
            _poolDictionary.Add(key, new Queue<GameObject>());

            for (int i = 0; i < pool.Count; i++)
            {
                GameObject obj = Instantiate(pool.prefab);
                // Giving each copy the prefab's name lets Release find this queue again.
                obj.name = key;
                obj.SetActive(false);
                _poolDictionary[key].Enqueue(obj);
            }
        }
    }

    //오브젝트 생성
    public GameObject instantiatePool(GameObject prefab)
    {
        string key = prefab.name;

        // Unlisted prefabs still work: they get an empty queue and are instantiated on demand.
        if (!_poolDictionary.ContainsKey(key))
        {
            Debug.Log("풀링 안된 프리팹입니다.");
            _poolDictionary.Add(key, new Queue<GameObject>());
        }

        //오브젝트 꺼내고 초기화 진행
        GameObject obj;
        if(_poolDictionary[key].Count > 0)
        {
            obj = _poolDictionary[key].Dequeue();
        }
        else
        {
            obj = Instantiate(prefab);
            // Renamed because Instantiate would otherwise add (Clone), and Release would file the
            // object under a different key.
            obj.name = key;
        }

        obj.SetActive(true);

        IPoolable poolObject;
        if(obj.TryGetComponent<IPoolable>(out poolObject))
        {
            poolObject.Init();
        }

        return obj;
    }

    //오브젝트 풀 반납
    public void Release(GameObject obj)
    {
        string key = obj.name;

        // An object released under an unseen name gets a new queue instead of failing.
        if (!_poolDictionary.ContainsKey(key))
        {
            _poolDictionary.Add(key, new Queue<GameObject>());
        }

        //기존 오브젝트 해제후 반납
        IPoolable poolObject;
        if (obj.TryGetComponent<IPoolable>(out poolObject))
        {
            poolObject.Release();
        }

        obj.SetActive(false);
        _poolDictionary[key].Enqueue(obj);
    }
}

[System.Serializable]
public class pool
{
    public GameObject prefab;
    public int Count;
}
