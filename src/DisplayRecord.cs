/*
 * One line of the records screen: a value row or a section header.
 */
public class DisplayRecord
{
    public string indexString = "";
    public string nameString = "";
    public string descriptionString = "";
    public string valueString = "";
    public bool isHeader = false;

    public DisplayRecord(string index, string name, string description, string value)
    {
        indexString = index;
        nameString = name;
        descriptionString = description;
        valueString = value;
    }

    public DisplayRecord(string index, string name, bool isHeader)
    {
        indexString = index;
        nameString = name;
        this.isHeader = isHeader;
    }
}
