/*
 * Deep-copies an object by serializing it with BinaryFormatter into memory and deserializing the
 * result as T.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Calsaria.Support.Maths
{
  public static class ObjectExtension
  {
    public static T CopyObject<T> ( this object objSource )
    {
      using ( var ms = new MemoryStream ( ) )
      {
        BinaryFormatter bf = new BinaryFormatter ( );
        bf.Serialize ( ms, objSource );
        // Rewinds so Deserialize reads from the start.
        ms.Position = 0;
        return (T)bf.Deserialize ( ms );
      }
    }
  }
}
