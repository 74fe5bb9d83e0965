/*
 * Broadcasts OnChange to the IListener components found on the assigned GameObjects;
 * GameManager.ExploreEnd triggers it.
 */
using UnityEngine;

public interface IListener
{
    void OnChange();
}

[System.Serializable]
public class Observer : MonoBehaviour
{
    public GameObject[] GameObjects;
    public IListener[] listeners;


    public void Start()
    {
        // Listeners are resolved once in Start, so GameObjects changed later are not picked up.
        listeners = new IListener[GameObjects.Length];

        for(int i = 0;i < GameObjects.Length;i++)
        {
            listeners[i] = GameObjects[i].GetComponent<IListener>();
        }
    }

    public void OnChange()
    {
        foreach(IListener listener in listeners)
        {
            listener.OnChange();
        }
    }


}
