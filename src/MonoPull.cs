/*
 * Keeps pools of reusable objects, keyed by the name of each child of this object. The first
 * grandchild of each child is the template and the rest are preloaded copies. Init must run first;
 * Pop reuses an inactive copy or clones a new one under the template's parent, and Return
 * deactivates it again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MonoPull : MonoBehaviour
{
    private class PullNode
    {
        public GameObject obj;
        public bool active;
    }

    public static MonoPull Instance;

    Dictionary<string, List<PullNode>> hash;
    Dictionary<string, GameObject> templates;

    public void Init()
    {
        Instance = this;

        hash = new Dictionary<string, List<PullNode>>();

        templates = new Dictionary<string, GameObject>();

        for (int i = 0; i < transform.childCount; i++)
        {
            var parent = transform.GetChild(i);

            hash.Add(parent.name, new List<PullNode>());
            // Each group needs at least one child to serve as the template; a duplicate group name
            // makes Add throw.
            templates.Add(parent.name, parent.GetChild(0).gameObject);

            for (int j = 1; j < parent.childCount; j++)
            {
                // Preloaded nodes start marked inactive, whatever their GameObject's active state.
                hash[parent.name].Add(new PullNode { obj = parent.GetChild(j).gameObject});
            }
        }
    }

    public GameObject Pop(string key)
    {
        var node = hash[key].Find((x) => !x.active);

        if (node == null)
        {
            node = Extend(key);
        }

        node.active = true;
        node.obj.SetActive(true);

        return node.obj;
    }

    public void Return(GameObject obj, string key)
    {
        var node = hash[key].Find((x) => x.obj == obj);

        node.active = false;
        node.obj.SetActive(false);
    }

    public void Return(GameObject obj)
    {
        // Searches every pool's list for the object; First throws if it belongs to none.
        var key = hash.First(x => x.Value.Find(y => y.obj == obj) != null).Key;

        Return(obj, key);
    }

    PullNode Extend(string key)
    {
        GameObject obj = Instantiate(templates[key]);
        obj.transform.SetParent(templates[key].transform.parent);

        var node = new PullNode { obj = obj };

        hash[key].Add(node);

        return node;
    }
}
