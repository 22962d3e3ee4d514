// Stand-in for EZObjectPools: a pool of inactive copies of a template.
using System.Collections.Generic;
using UnityEngine;

namespace EZObjectPools
{
    public class EZObjectPool : MonoBehaviour
    {
        public GameObject Template;
        public int PoolSize;
        public bool AutoResize;
        public List<GameObject> ObjectList = new List<GameObject>();

        public static EZObjectPool CreateObjectPool(GameObject template, string name, int size, bool autoResize, bool instantiateImmediate, bool shared)
        {
            EZObjectPool pool = new GameObject(name).AddComponent<EZObjectPool>();
            pool.Template = template;
            pool.PoolSize = size;
            pool.AutoResize = autoResize;
            for (int i = 0; instantiateImmediate && i < size; i++)
            {
                pool.AddCopy();
            }
            return pool;
        }

        public bool TryGetNextObject(Vector3 pos, Quaternion rot, out GameObject obj)
        {
            obj = ObjectList.Find(o => o != null && !o.activeSelf);
            if (obj == null && (AutoResize || ObjectList.Count < PoolSize))
            {
                obj = AddCopy();
            }
            if (obj == null)
            {
                return false;
            }
            obj.transform.position = pos;
            obj.transform.rotation = rot;
            obj.SetActive(true);
            return true;
        }

        public int ActiveObjectCount()
        {
            return ObjectList.FindAll(o => o != null && o.activeSelf).Count;
        }

        GameObject AddCopy()
        {
            GameObject copy = Instantiate(Template, transform);
            copy.SetActive(false);
            ObjectList.Add(copy);
            return copy;
        }
    }
}
