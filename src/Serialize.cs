/*
 * Persists objects as Base64 text in PlayerPrefs using BinaryFormatter. Save serializes to a
 * memory buffer, encodes it and stores it under the key; Load reverses those steps. Load attaches
 * a binder that only resolves types from this class's assembly plus ArrayList, object[], string
 * and primitive types. Any other type named in the stream raises SerializationException, which
 * SaveData.Load catches and logs.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class Serialize
{
    public Serialize()
    {
    }

    /// <summary>
    /// 復元を許可する型だけを通すバインダー。
    /// </summary>
    sealed class SaveDataBinder : SerializationBinder
    {
        /// <summary>
        /// Resolves the type from the stream's assembly and type names with Type.GetType. A type
        /// that cannot be found ends in the same exception as a disallowed one.
        /// </summary>
        public override Type BindToType (string assemblyName, string typeName)
        {
            Type type = Type.GetType (typeName + ", " + assemblyName);
            if (type != null) {
                if (type.Assembly == typeof(Serialize).Assembly || type == typeof(ArrayList) || type == typeof(object[])
                    || type == typeof(string) || type.IsPrimitive) {
                    return type;
                }
            }
            throw new SerializationException ("Type not allowed: " + typeName);
        }
    }

    /// <summary>
    /// 指定したオブジェクトを指定したキーでシリアライズし、PlayerPrefsに保存する。
    /// </summary>
    /// <typeparam name="T">シリアライズ対象のオブジェクトのClass</typeparam>
    /// <param name="prefKey">PlayerPrefsに保存する際のキー</param>
    /// <param name="serializableObject">シリアライズ対象のインスタンス</param>
    public static void Save<T> (string prefKey, T serializableObject)
    {
        // Does not call PlayerPrefs.Save; SaveData.Save flushes once after writing all its keys.
        MemoryStream stream = new MemoryStream ();
        BinaryFormatter formatter = new BinaryFormatter ();
        formatter.Serialize (stream, serializableObject);

        string base64Str = Convert.ToBase64String (stream.ToArray ());

        PlayerPrefs.SetString (prefKey, base64Str);
    }

    /// <summary>
    /// PlayerPrefsから指定したキーでシリアライズしたデータを復元する。
    /// </summary>
    /// <typeparam name="T">シリアライズ対象のClass</typeparam>
    /// <param name="prefKey">PlayerPrefsから参照する際に使用するキー</param>
    /// <returns>復元したオブジェクトのインスタンス。データが存在しない場合はnull</returns>
    public static T Load<T> (string prefKey)
    {
        // A missing key yields default(T), which is null for the class types used here, instead of
        // an exception.
        if (!PlayerPrefs.HasKey (prefKey)) {
            return default(T);
        }

        BinaryFormatter formatter = new BinaryFormatter ();
        formatter.Binder = new SaveDataBinder ();
        string base64Str = PlayerPrefs.GetString (prefKey);

        MemoryStream stream = new MemoryStream (System.Convert.FromBase64String (base64Str));

        // Throws FormatException on malformed Base64, SerializationException on a disallowed type,
        // and InvalidCastException when the stored object is not a T.
        return (T)formatter.Deserialize (stream);
    }
}
