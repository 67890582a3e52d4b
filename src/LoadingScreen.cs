/*
 * Keeps a single persistent full-screen texture overlay that other code can turn on with show and
 * that Update turns off once no level is loading. The first instance stores itself in a static
 * field and survives scene loads; later instances destroy their own object.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
    public Texture2D texture;

    private static LoadingScreen instance;

    private void Awake()
    {
        if (instance)
        {
            // kill duplicates
            Destroy(gameObject);
            hide();
        }
        else
        {
            instance = this;

            gameObject.AddComponent<GUITexture>().enabled = false;
            guiTexture.texture = texture;
            transform.position = new Vector3(0.5f, 0.5f, 1);
            DontDestroyOnLoad(this);
        }
    }

    private void Update()
    {
        if (!Application.isLoadingLevel)
            hide();
    }

    public static void show()
    {
        if (!InstanceExists()) return;

        instance.guiTexture.enabled = true;
    }

    public static void hide()
    {
        if (!InstanceExists()) return;

        instance.guiTexture.enabled = false;
    }

    private static bool InstanceExists()
    {
        return instance != null;
    }
}
