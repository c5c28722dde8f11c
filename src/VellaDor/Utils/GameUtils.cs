/*
 * Extension helpers for tk2d sprites and text meshes, screen shape and reflection. The sorting
 * helpers collect every tk2dBaseSprite and tk2dTextMesh under a transform, inactive ones included.
 * They shift each SortingOrder by an offset, set each renderer's sorting layer to the name from
 * SortingLayer.ToString(), or both. GetInstance builds an object from a type name by searching the
 * loaded assemblies.
 */
using UnityEngine;
using VellaDor.Zombie.Model;
using System;

namespace VellaDor.Utils
{
    public static class GameUtils
    {
        public static bool HasExistedSpriteName(this tk2dSpriteCollectionData collection, string spriteName)
        {
            // Linear scan with case-sensitive string equality, returning at the first definition
            // whose name matches.
            foreach (tk2dSpriteDefinition def in collection.spriteDefinitions)
            {
                if (def.name.Equals(spriteName))
                    return true;
            }
            return false;
        }

        public static float ScreenRatio()
        {
            // Multiplying by 1f forces float division, so 1920x1080 gives about 1.778 rather than
            // the integer 1.
            return (1f * Screen.width) / Screen.height;
        }

        public static void ResetToDefaultValue(this Transform trans)
        {
            // Only local position and scale are reset; rotation is left as it is.
            trans.localPosition = Vector3.zero;
            trans.localScale = Vector3.one;
        }
        #region ToolKit Extension Function

        public static object GetInstance(string strFullyQualifiedName)
        {
            // Given a name without an assembly qualifier, Type.GetType only looks in the calling
            // assembly and mscorlib. The loop below therefore searches every loaded assembly and
            // returns an instance of the first match.
            Type type = Type.GetType(strFullyQualifiedName);
            if (type != null)
                return Activator.CreateInstance(type);
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = asm.GetType(strFullyQualifiedName);
                if (type != null)
                    return Activator.CreateInstance(type);
            }
            // Null when no assembly defines the name; a type that is found still needs a public
            // parameterless constructor for CreateInstance.
            return null;
        }

        public static void AdjustDepth(this Transform data, int depth)
        {
            tk2dBaseSprite[] sprites = data.GetComponentsInChildren<tk2dBaseSprite>(true);
            tk2dTextMesh[] texts = data.GetComponentsInChildren<tk2dTextMesh>(true);
            for (int i = 0; i < sprites.Length; i++)
            {
                // The offset is added, not assigned, so two calls with 5 raise each order by 10,
                // and a negative depth lowers it.
                sprites[i].SortingOrder += depth;
            }

            for (int i = 0; i < texts.Length; i++)
            {
                texts[i].SortingOrder += depth;
            }
        }

        public static void ChangeDepthAndSortingLayer(this Transform data, int depth, SortingLayer sortingLayer)
        {
            tk2dBaseSprite[] sprites = data.GetComponentsInChildren<tk2dBaseSprite>(true);
            tk2dTextMesh[] texts = data.GetComponentsInChildren<tk2dTextMesh>(true);

            for (int i = 0; i < sprites.Length; i++)
            {
                // The layer is set before the order is shifted, for sprites and text alike.
                sprites[i].ChangeSortLayer(sortingLayer);
                sprites[i].SortingOrder += depth;
            }

            for (int i = 0; i < texts.Length; i++)
            {
                texts[i].ChangeSortLayer(sortingLayer);
				texts[i].SortingOrder += depth;
            }
        }

        public static void ChangeSortLayer(this tk2dBaseSprite sprite, SortingLayer layer)
        {
            sprite.GetComponent<Renderer>().sortingLayerName = layer.ToString();
        }

        public static void ChangeSortLayer(this tk2dTextMesh text, SortingLayer layer)
        {
            text.GetComponent<Renderer>().sortingLayerName = layer.ToString();
        }

        public static void ChangeSortingLayer(this Transform data, SortingLayer layer)
        {
            tk2dBaseSprite[] sprites = data.GetComponentsInChildren<tk2dBaseSprite>(true);
            tk2dTextMesh[] texts = data.GetComponentsInChildren<tk2dTextMesh>(true);
            for (int i = 0; i < sprites.Length; i++)
            {
                sprites[i].ChangeSortLayer(layer);
            }

            for (int i = 0; i < texts.Length; i++)
            {
                texts[i].ChangeSortLayer(layer);
            }
        }
        #endregion

    }

}
