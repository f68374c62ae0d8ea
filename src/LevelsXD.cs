/*
 * Maps the level-list XML for XmlSerializer. A LevelsXD root holds StageXD elements; each has a
 * DirectoriesXD with a Thumbnail and a list of LevelXD elements. Names and uids are attributes,
 * and every attribute value, free and difficulty included, is read as a string.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRootAttribute(ElementName = "Thumbnail")]
public class Thumbnail
{
    [XmlAttributeAttribute(AttributeName = "dir")]
    public string Dir { get; set; }
}

[XmlRootAttribute(ElementName = "DirectoriesXD")]
public class DirectoriesXD
{
    [XmlElementAttribute(ElementName = "Thumbnail")]
    public Thumbnail Thumbnail { get; set; }
}

[XmlRootAttribute(ElementName = "LevelXD")]
public class LevelXD
{
    [XmlAttributeAttribute(AttributeName = "name")]
    public string Name { get; set; }

    [XmlAttributeAttribute(AttributeName = "sceneName")]
    public string SceneName { get; set; }

    [XmlAttributeAttribute(AttributeName = "difficulty")]
    public string Difficulty { get; set; }

    [XmlAttributeAttribute(AttributeName = "thumbnailName")]
    public string ThumbnailName { get; set; }	
    
    [XmlAttributeAttribute(AttributeName = "uid")]
    public string Uid { get; set; }
}

[XmlRootAttribute(ElementName = "StageXD")]
public class StageXD
{
    [XmlElementAttribute(ElementName = "DirectoriesXD")]
    public DirectoriesXD DirectoriesXD { get; set; }

    /// <summary>
    /// Repeated LevelXD child elements are gathered here in document order, which sets the
    /// per-stage level numbering in LevelData.
    /// </summary>
    [XmlElementAttribute(ElementName = "LevelXD")]
    public List<LevelXD> LevelXD { get; set; }

    [XmlAttributeAttribute(AttributeName = "name")]
    public string Name { get; set; }

    [XmlAttributeAttribute(AttributeName = "thumbnailName")]
    public string ThumbnailName { get; set; }

    [XmlAttributeAttribute(AttributeName = "free")]
    public string Free { get; set; }
    
    [XmlAttributeAttribute(AttributeName = "uid")]
    public string Uid { get; set; }	
    
    [XmlAttributeAttribute(AttributeName = "androidStoreKey")]
    public string AndroidStoreKey { get; set; }
}

[XmlRootAttribute(ElementName = "LevelsXD")]
public class LevelsXD
{
    /// <summary>
    /// Holds the repeated StageXD elements under the root in document order; LevelData.LevelInfo
    /// numbers stages by this order.
    /// </summary>
    [XmlElementAttribute(ElementName = "StageXD")]
    public List<StageXD> StageXD { get; set; }
}
