using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// One set of cards as read from its XML file: cardArray in the file's order, and cards by
/// CardNumber.
/// </summary>
public class CardCollection<T> where T : CardObject {
    [XmlElement("Card")]
    public T[] cardArray;
    [XmlIgnore]
    public Dictionary<int, T> cards = new Dictionary<int, T>();

    //reads Resources/fileName beside the build
    public static CardCollection<T> Load(string fileName) {
        XmlSerializer serializer = new XmlSerializer(typeof(CardCollection<T>), new XmlRootAttribute("Cards"));
        CardCollection<T> set;
        using (FileStream stream = File.OpenRead(Path.Combine(System.AppContext.BaseDirectory, "Resources", fileName))) {
            set = (CardCollection<T>)serializer.Deserialize(stream);
        }
        foreach (T card in set.cardArray) {
            set.cards[card.CardNumber] = card;
        }
        return set;
    }
}
