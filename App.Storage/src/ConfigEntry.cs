using System;
using System.Collections.Generic;

namespace App.Storage {

  /// <summary>
  /// Базовый .swt файл.
  /// </summary>
  internal class ConfigEntry {

    private Dictionary<string, object> _props;
    private string _path;
    private string _fileType;
    private string _version;
    private DateTime? _createdTime;
    private bool _encrypted;

    /// <summary>
    /// Свойства документа.
    /// </summary>
    public Dictionary<string, object> Attributes {
      // The dictionary is returned by reference. Parse fills it from the "properties" list, and
      // callers can change it directly.
      get { return this._props; }
    }

    /// <summary>
    /// Имя записи.
    /// </summary>
    public virtual string Name {
      get { return this._path; }
    }
    /// <summary>
    /// Второй параметр конструктора, либо текст корневого элемента после расшифровки.
    /// </summary>
    public virtual string Description {
      // Holds the constructor's second argument. Parse passes the file path, then replaces it with
      // the whole document text once the content is decrypted.
      get { return this._version; }
    }

    /// <summary>
    /// Дата создания файла.
    /// </summary>
    public virtual DateTime? ExpiresAt {
      // Stays null unless "create_time" parses as a date.
      get { return this._createdTime; }
      set { this._createdTime = value; }
    }

    /// <summary>
    /// Тип файла.
    /// </summary>
    public virtual string Location {
      get { return this._fileType; }
    }

    /// <summary>
    /// Определяет, остался ли файл зашифрованным.
    /// </summary>
    public virtual bool IsActive {
      // After Parse this is true only when the file is marked encrypted and its content was not
      // decrypted.
      get { return this._encrypted; }
    }

    /// <summary>
    /// Создает новый объект <see cref="ConfigEntry"/>.
    /// </summary>
    /// <param name="name">Имя записи.</param>
    /// <seealso cref="Name"/>
    public ConfigEntry(string name) : this(name,String.Empty) {
    }

    /// <summary>
    /// Создает новый объект <see cref="ConfigEntry"/>.
    /// </summary>
    /// <param name="name">Имя записи.</param>
    /// <param name="version">Значение свойства <see cref="Description"/>.</param>
    /// <seealso cref="Name"/>
    /// <seealso cref="Description"/>
    public ConfigEntry(string name, string version) {
      // Name may not be null. Version may be null, and then Description returns null.
      if (name == null)
        throw new ArgumentNullException("name");
      this._path = name;
      this._props = new Dictionary<string, object>();
      // Every entry gets DefaultPath as its type, and Parse rejects files whose "file_type"
      // differs.
      this._fileType = DefaultPath;
      this._version = version;
    }

    /// <summary>
    /// Создает объект <see cref="ConfigEntry"/> из файла. Файл должен быть действительным .swt файлом.
    /// </summary>
    /// <param name="path">Полный путь к файлу.</param>
    /// <param name="password">Пароль для зашифрованного содержимого.</param>
    /// <returns>Объект <see cref="ConfigEntry"/>, содержащий информацию файла.</returns>
    /// <remarks>Если файл имеет недействительный формат, выбрасывается исключение <see cref="ArgumentException"/>.</remarks>
    public static ConfigEntry Parse(string path, string password = null) {
      if (path == null)
        throw new ArgumentNullException("path");
      PropertyList root = PropertyList.Load(path) as PropertyList;
      if (root == null)
        throw new ArgumentException(Strings.GetString("CE_CorruptedFile"));
      // "name" must be present and non-empty.
      string name = (string)root["name"];
      if (String.IsNullOrEmpty(name))
        throw new ArgumentException(Strings.GetString("CE_CorruptedFile"));
      if ((string)root["file_type"] != DefaultPath)
        throw new ArgumentException(Strings.GetString("CE_LoadSwtWrongType"));
      ConfigEntry f = new ConfigEntry(name, path);
      DateTime createTime = default(DateTime);
      // A missing or unparsable date is ignored rather than rejected.
      if (DateTime.TryParse((string)root["create_time"], out createTime))
        f.ExpiresAt = createTime;
      string encryptedValue = (string)root["encrypted"];
      // A missing flag means unencrypted. Text other than "True" or "False" (in any case) makes
      // bool.Parse throw FormatException.
      if (encryptedValue == null)
        encryptedValue = "False";
      bool encrypted = bool.Parse(encryptedValue);
      f._encrypted = encrypted;
      // Content is required even for an encrypted file that will not be decrypted.
      object content = root["content"];
      if (content == null)
        throw new ArgumentException(Strings.GetString("CE_CorruptedFile"));
      if (encrypted) {
        // Without a password the entry returns early, still marked encrypted and with no
        // attributes.
        if (String.IsNullOrEmpty(password))
          return f;
        string fileContent = content as string;
        if (fileContent != null) {
          IDecryptor decryptor = new ProtectedStore(password).GetDecryptor();
          if (decryptor != null) {
            try {
              // Any decryption failure is reported as a wrong password.
              fileContent = decryptor.Decrypt(fileContent);
            } catch (Exception) {
              throw new ArgumentException(Strings.GetString("CE_LoadSwtWrongPassword"));
            }
          }
          try {
            content = (PropertyList)PropertyList.Load(fileContent);
            // The flag and content are rewritten in the loaded tree so that ToString below yields
            // the decrypted document. IsModified marks the tree as changed.
            root["encrypted"] = false;
            root.IsModified = true;
            f._encrypted = false;
            root["content"] = content;
            f._version = root.ToString();
          } catch (Exception ex) {
            throw new ArgumentException(Strings.GetString("CE_CorruptedFile"), ex);
          }
        }
      }
      try {
        // Content that is not a property list, such as text that stayed encrypted, yields no
        // attributes.
        PropertyList data = content as PropertyList;
        if (data != null) {
          PropertyList props = data["properties"] as PropertyList;
          if (props != null) {
            // A repeated key makes Add throw, which surfaces as a corrupted-file error.
            foreach (KeyValueNode prop in props)
              f.Attributes.Add(prop.Key, prop.Value);
          }
        }
      } catch (Exception ex) {
        throw new ArgumentException(Strings.GetString("CE_CorruptedFile"), ex);
      }
      return f;
    }

    public virtual void OnLoaded() {
    }

    public static readonly string DefaultPath = Strings.GetString("FT_ExpressionLibrary");
  }
}
