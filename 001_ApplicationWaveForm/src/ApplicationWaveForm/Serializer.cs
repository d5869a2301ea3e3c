/*
 * Defines list and dictionary subclasses whose collection data contracts have no namespace, plus a
 * tap list with its spacing value. The dictionary's items serialize under the element name
 * KeyValuePair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace ApplicationWaveForm
{
    [Serializable]
    [ComVisible(false)]
    [CollectionDataContract(Namespace = "")]
    public class SerializeList<T> : List<T>
    {
        public SerializeList()
        {
        }

        public SerializeList(IEnumerable<T> collection)
          : base(collection)
        {
        }
    }

    [Serializable]
    [ComVisible(false)]
    [CollectionDataContract(Namespace = "", ItemName = "KeyValuePair")]
    public class SerializeDictionary<UKey, UValue> : Dictionary<UKey, UValue>
    {
        public SerializeDictionary()
        {
        }

        /// <summary>
        /// Dictionary implements ISerializable. A derived type needs this constructor so that
        /// formatters using SerializationInfo can rebuild it.
        /// </summary>
        public SerializeDictionary(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
    }

    [ComVisible(false)]
    [DataContract(Namespace = "")]
    public class SerializeListWithTapSpace
    {
        /// <summary>
        /// TapSpace defaults to 1 when no value is supplied. The parameterless constructor leaves
        /// Tap null until it is set or deserialized.
        /// </summary>
        [DataMember(Order = 0)]
        public int TapSpace { get; set; } = 1;

        [DataMember(Order = 1)]
        public SerializeList<double> Tap { get; set; }

        public SerializeListWithTapSpace()
        {
        }

        public SerializeListWithTapSpace(IEnumerable<double> collection, int tapSpace)
        {
            // The input sequence is copied into a new list, so later changes to the source do not
            // affect Tap.
            this.Tap = new SerializeList<double>(collection);
            this.TapSpace = tapSpace;
        }
    }
}
