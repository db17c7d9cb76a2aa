/*
 * Declares two enums whose members name text encodings and serializer kinds.
 */
namespace PELTANIX.Common.Extensions
{
    #region "Enums"

    public enum EncodingType
    {
        Utf7,
        Utf8,
        Ascii,
        Unicode,
        Default
    }

    public enum SerializerType
    {
        DataContractSerializer,
        XmlSerializer,
        NetDataContractSerializer,
    }

    #endregion
}
