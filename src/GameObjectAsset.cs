/*
 * Serializable records that pair a Unity component with an asset name and the asset currently
 * loaded into it. Each Clear or ClearAssetReference drops the held asset and, where a component is
 * present, detaches it too, while the asset names stay. GameObjectAssetReference gathers these
 * records for one game object. The terrain records copy Unity's DetailPrototype and texture
 * settings into plain fields so they can be stored and turned back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MeshReference {
    public MeshFilter filter;
    public string asset_name;
    public Mesh mesh;

    /// <summary>
    /// Drops the loaded mesh and, only when the filter is still a live Unity object, empties its
    /// shared mesh too; asset_name is kept.
    /// </summary>
    public void Clear() {
        mesh = null;

        if (filter)
            filter.sharedMesh = null;
    }
}

[System.Serializable]
public class MeshColliderReference {
    public MeshCollider collider;
    public string asset_name;
    public Mesh mesh;

    /// <summary>
    /// Same pattern as MeshReference.Clear, applied to the collider's shared mesh.
    /// </summary>
    public void Clear() {
        mesh = null;

        if (collider)
            collider.sharedMesh = null;
    }
}

[System.Serializable]
public class SkinnedMeshReference {
    public SkinnedMeshRenderer renderer;
    public string asset_name;
    public Mesh mesh;

    public void Clear() {
        mesh = null;

        if (renderer)
            renderer.sharedMesh = null;
    }
}

[System.Serializable]
public class MaterialReference {
    public Renderer renderer;
    public string asset_name;
    public Material material;
    public List<Texture> textures;
    public List<string> textures_asset;
    public List<string> textures_propertie;
    public string shader;

    /// <summary>
    /// Appends to all three lists together so index i in textures_propertie, textures and
    /// textures_asset describes one texture slot; each list is created on first use.
    /// </summary>
    public void AddTexture(string propertie, Texture texture, string asset) {
        if (textures_propertie == null)
            textures_propertie = new List<string>();
        if (textures == null)
            textures = new List<Texture>();
        if (textures_asset == null)
            textures_asset = new List<string>();

        textures_propertie.Add(propertie);
        textures.Add(texture);
        textures_asset.Add(asset);
    }

    /// <summary>
    /// Empties only the loaded textures and the material; property names, asset names and shader
    /// stay, so after a call with two slots textures has 0 entries while both name lists still have
    /// 2.
    /// </summary>
    public void ClearAssetReference() {
        if (textures != null)
            textures.Clear();

        material = null;
    }
}

[System.Serializable]
public class TerrainReference {
    public Terrain terrain;
    public Texture2D alpha_map;

    /// <summary>
    /// Both lists start empty rather than null, so entries can be added without a null check.
    /// </summary>
    public List<TerrainTexture> textures = new List<TerrainTexture>();
    public List<TerrainDetails> details = new List<TerrainDetails>();
}

[System.Serializable]
public class TerrainTexture {
    public Texture normalMap;
    public string normalMap_asset;
    public Texture texture;
    public string texture_asset;
    public Vector2 tileOffset;
    public Vector2 tileSize;
}

[System.Serializable]
public class TerrainDetails {
    public float bendFactor;
    public Color dryColor;
    public Color healthyColor;
    public float maxHeight;
    public float maxWidth;
    public float minHeight;
    public float minWidth;
    public float noiseSpread;

    public GameObject prototype;
    public string prototype_asset;
    public Texture2D prototypeTexture;
    public string prototypeTexture_asset;
    public DetailRenderMode renderMode;
    public bool usePrototypeMesh;

    /// <summary>
    /// Copies every prototype setting; prototype_asset and prototypeTexture_asset are not filled
    /// here.
    /// </summary>
    public TerrainDetails(DetailPrototype source) {
        this.bendFactor = source.bendFactor;
        this.dryColor = source.dryColor;
        this.healthyColor = source.healthyColor;
        this.maxHeight = source.maxHeight;
        this.maxWidth = source.maxWidth;
        this.minHeight = source.minHeight;
        this.minWidth = source.minWidth;
        this.noiseSpread = source.noiseSpread;
        this.prototype = source.prototype;
        this.prototypeTexture = source.prototypeTexture;
        this.renderMode = source.renderMode;
        this.usePrototypeMesh = source.usePrototypeMesh;
    }

    /// <summary>
    /// Reverse of the constructor: builds a new DetailPrototype from the same twelve fields,
    /// ignoring the asset name fields.
    /// </summary>
    public static DetailPrototype ToDetailPrototype(TerrainDetails source) {
        DetailPrototype ret = new DetailPrototype();

        ret.bendFactor = source.bendFactor;
        ret.dryColor = source.dryColor;
        ret.healthyColor = source.healthyColor;
        ret.maxHeight = source.maxHeight;
        ret.maxWidth = source.maxWidth;
        ret.minHeight = source.minHeight;
        ret.minWidth = source.minWidth;
        ret.noiseSpread = source.noiseSpread;
        ret.prototype = source.prototype;
        ret.prototypeTexture = source.prototypeTexture;
        ret.renderMode = source.renderMode;
        ret.usePrototypeMesh = source.usePrototypeMesh;

        return ret;
    }
}

[System.Serializable]
public class AudioReference {
    public AudioSource source;
    public string asset_name;
    public AudioClip clip;

    /// <summary>
    /// Detaches the clip from the source only when the source still exists; asset_name stays.
    /// </summary>
    public void Clear() {
        clip = null;

        if (source)
            source.clip = null;
    }
}

/// <summary>
/// Groups the records for one game object: one mesh and one skinned mesh record plus lists for
/// colliders, audio sources and shared materials.
/// </summary>
[System.Serializable]
public class GameObjectAssetReference {
    public bool is_loaded;
    public Rect rect;
    public GameObject gameObject;
    public bool is_static;

    public MeshReference mesh_ref;

    public SkinnedMeshReference shinnedMesh_ref;

    public List<AudioReference> audio_refs;

    public List<MeshColliderReference> meshCollider_refs;

    public List<MaterialReference> sharedMaterial_refs;
}
