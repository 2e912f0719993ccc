/*
 * Every frame, activates all listed objects when NGameMenu's state equals showOnlyOn and
 * deactivates them otherwise.
 */
using UnityEngine;

public class NGameMenuStateShower : MonoBehaviour
{

    public NGameMenu.NGameMenuState showOnlyOn;

    public GameObject[] objects;

    void Update()
    {

        if (NGameMenu.Instance.State == showOnlyOn)
        {
            foreach (var o in objects)
            {
                o.SetActive(true);
            }
        }
        else
        {
            foreach (var o in objects)
            {
                o.SetActive(false);
            }
        }
    }
}
