/*
 * A dot row with no SetUp override; its Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class NekoGalleryListIconMaker : ListIconMaker
{
    void Start()
    {

    }

    void Update()
    {

    }
}
