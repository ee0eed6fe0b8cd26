/*
 * Spawns textured falling cubes from three on-screen buttons: one creates a cube, one cycles the
 * texture size, and one toggles per-cube texture copying. OnGUI changes currentTexture and
 * duplicateTexture, and GenCube reads them to pick textures[index]. When copying is on, GenCube
 * also passes that texture through DuplicateTexture. texCount keeps, per texture slot, how many
 * copies were made.
 */
using UnityEngine;
public class GenCubes : MonoBehaviour
{
    public GUIText fpsDisplay;
    /// <summary>
    /// Indexed by (int)currentTexture, so it needs one texture per TexEnum value, three in all.
    /// </summary>
    public Texture2D[] textures;
    public TexEnum currentTexture = TexEnum.Tex512;

    public enum TexEnum
    {
        Tex512 = 0,
        Tex1024,
        Tex2048,
    };

    public bool duplicateTexture = false;

    public int cubeCount;
    
    /// <summary>
    /// Indexed by TexEnum value and counts only duplicated textures, not plain cubes.
    /// </summary>
    public int[] texCount = new int[3];

    // Use this for initialization
    void Start () 
    {
        fpsDisplay.material.color = Color.red;

        for ( int L = 0; L < 3; ++L)
        {
            texCount[L] = 0;
        }
    }

    void OnGUI()
    {
        string label = "Cube: " + cubeCount;
        if (GUI.Button(new Rect(10,10,120,50),label))
        {
            GenCube();
        }
        
        int texIndex = (int)currentTexture;
        string texlabel = "Tex: " + currentTexture.ToString() + " : " + texCount[texIndex];
        if (GUI.Button(new Rect(130,10,120,50),texlabel))
        {
            // Cycles 0 → 1 → 2 → 0; for example, Tex2048 (2) steps to 3 and resets to Tex512.
            texIndex++;
            if (texIndex > 2)
            {
                texIndex = 0;
            }
            currentTexture = (TexEnum)texIndex;
        }

        string enableTexDup = "Enable DupTex";
        if (duplicateTexture)
        {
            enableTexDup = "Disable DupTex";
        }
        if (GUI.Button(new Rect(250, 10, 120, 50), enableTexDup))
        {
            duplicateTexture = !duplicateTexture;
        }
        
        
    }
    


    // Update is called once per frame
	void Update () {

    }

    Texture2D DuplicateTexture(Texture2D src)
    {
        Texture2D  newTexture = new Texture2D(src.width, src.height, TextureFormat.ARGB32, false);

        newTexture.wrapMode = TextureWrapMode.Clamp;
        newTexture.filterMode = FilterMode.Bilinear;
        
        Texture2D[] textureArray = new Texture2D[]{ src};
        // Copies src into newTexture with no padding and src.width as the largest allowed size;
        // PackTextures may resize newTexture to fit.
        newTexture.PackTextures(textureArray, 0, src.width);


        for (int x = 0; x < src.width; ++x)
        {
            // Paints a 100-row white band from half the width upward; for a 512-wide texture that
            // is rows 256 to 355 across every column.
            for (int y = src.width/2; y < src.width/2+100; ++y)
            {
                newTexture.SetPixel(x,y, Color.white);
            }
        }
        // Uploads the SetPixel changes so the material shows the band.
        newTexture.Apply();

        return newTexture;
    }

    public void GenCube()
    {
        Texture2D texture = null;
        int texIndex = (int)currentTexture;

        // Counts every cube, copied or not.
        ++cubeCount;
        if (duplicateTexture)
        {
            texCount[texIndex]++;
            texture  = DuplicateTexture(textures[texIndex]);
        }
        else
        {
            texture = textures[texIndex];
        }

        GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
        Material newMaterial = new Material(Shader.Find("Diffuse"));
        newMaterial.SetTexture("_MainTex",texture);
        cube.renderer.material = newMaterial;

        // With no parent yet, this is the world position, and assigning the parent afterward keeps
        // it at world (0, 10, 0).
        cube.transform.localPosition = new Vector3(0, 10, 0);
        cube.transform.parent = this.transform;
        // The Rigidbody makes the cube fall from its spawn height.
        Rigidbody _rigidbody = cube.AddComponent<Rigidbody>();
        _rigidbody.mass = 0.1f;
    }
}
