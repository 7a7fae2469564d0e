/*
 * XML root that holds the skin list, serialized as a Skins element with one Skin element per
 * entry.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Assets.Scripts.Data;
using UnityEngine;

namespace Assets.Scripts.SkinUtils
{
    [XmlRoot("AllSkinData")]
    internal class AllSkinData
    {
        [XmlArray("Skins")]
        [XmlArrayItem("Skin")]
        public List<Skin> Skins = new List<Skin>();
    }
}
