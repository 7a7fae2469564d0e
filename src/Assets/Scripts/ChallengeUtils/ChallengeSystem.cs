/*
 * XML data model for challenges. A root AllChallengeData element holds a Challenges list of
 * Challenge entries and a ChallengeSequences element, whose ChallengeSequence children each list
 * ChallengeID strings.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

namespace Assets.Scripts.ChallengeUtils
{
    [XmlRoot("AllChallengeData")]
    public class AllChallengeData
    {
        [XmlArrayItem("Challenge")]
        [XmlArray("Challenges")]
        public List<Challenge> Challenges = new List<Challenge>();

        [XmlElement(ElementName = "ChallengeSequences")]
        public ChallengeSequences ChallengeSequences { get; set; }
    }

    /// <summary>
    /// Serialized with default XmlSerializer naming, so each field becomes a child element named
    /// ID, Type or Value.
    /// </summary>
    public class Challenge
    {
        public string ID;
        public ChallengeType Type;
        public int Value;
    }

    [XmlRoot(ElementName="ChallengeSequence")]
    public class ChallengeSequence 
    {
        [XmlElement(ElementName="ChallengeID")]
        public List<string> ChallengeIDs { get; set; }
    }

    [XmlRoot(ElementName="ChallengeSequences")]
    public class ChallengeSequences 
    {
        [XmlElement(ElementName="ChallengeSequence")]
        public List<ChallengeSequence> AllChallengeSequences { get; set; }
    }
}
