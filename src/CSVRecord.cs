/*
 * Base for table rows: holds the int id and reads only that from a stream, and subclasses override
 * the read.
 */
using UnityEngine;

public class CSVRecord
{
    protected int id_ = 0;

    public int id { 
        get{return id_;} 
    }

    public CSVRecord()
    {
        id_ = 0;
    }

    public virtual bool ReadFromStream(BinaryStream bs)
    {
        id_ = bs.ReadInt32();
        return true;
    }
}
