/*
 * Empty MonoBehaviour: the constructor and every message method, TopBanner included, have empty
 * bodies.
 */
using UnityEngine;

public class TopBannerEnableIxrotec : MonoBehaviour
{
    public TopBannerEnableIxrotec()
    {
        
    }

    void OnEnable()
    {
    }
    void TopBanner()
    {
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
