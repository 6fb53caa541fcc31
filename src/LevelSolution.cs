/*
 * XML-serializable solution holding Domingo entries under a "Domingos" element; the constructor
 * starts the list empty.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRootAttribute("LevelSolution")]
[Serializable]
public class LevelSolution
{
    [XmlArrayAttribute("Domingos")]
    [XmlArrayItemAttribute("Domingo")]
    public List<Domingo> Domingos;

	public LevelSolution()
	{
		Domingos = new List<Domingo>();
	}
}
