/*
 * Each frame, once its parent is active, loads the image at the stored path into this object's
 * UITexture and removes itself once a texture is present.
 */
using UnityEngine;
using System;

public class Buffer : MonoBehaviour
{
    string path;

    /****************************************/

    // Update is called once per frame
    void Update()
    {
        CheckParent();
    }
    /****************************************/
    public void ComponentInit(string _path)
    {
        path = _path;
    }

    void CheckParent()
    {
        if (transform.parent.gameObject.activeSelf)
        {
            if (GetComponent<UITexture>().mainTexture == null)
            {
                // ComponentInit must have set path before the parent becomes active.
                StartCoroutine(LoadWWWUtility.loadImg(path, GetComponent<UITexture>()));
            }
            else
            {
                Destroy(this);
            }
        }
    }
}
