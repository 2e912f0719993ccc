/*
 * Shows MGButton only while NMenu is in its Normal state, and updates it only on frames where the
 * state differs from the last one seen.
 */
using UnityEngine;

public class MGC : MonoBehaviour
{
    public GameObject MGButton;

    NMenu.NMenuState prev;

    void Start()
    {

    }

    void Update()
    {
        if (NMenu.Instance.State != prev)
        {
            OnStateChanged();
            prev = NMenu.Instance.State;
        }
    }

    void OnStateChanged()
    {
        MGButton.SetActive(NMenu.Instance.State == NMenu.NMenuState.Normal);
    }

}
