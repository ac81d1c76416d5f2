/*
 * Level settings mapped by XmlSerializer, each field bound to the named element. Position,
 * rotation and tub position are kept as raw strings.
 */
using System.Xml.Serialization;

public class Level
{
    [XmlElement("Id")]
    public int id;

    [XmlElement("Pos")]
    public string pos;

    [XmlElement("Rot")]
    public string rot;

    [XmlElement("SizeSnake")]
    public float sizeSnake;

    [XmlElement("Bounce")]
    public float bounce;

    [XmlElement("Friction")]
    public float friction;

    [XmlElement("SizeTub")]
    public float sizeTub;

    [XmlElement("PosTub")]
    public string posTub;
}
