/*
 * Plain mutable holders for option flags and name lists, grouped into two profile types:
 * UserProfile bundles transfer, display and view options with a label, an Extra codec and a
 * default flag, and SavedProfile carries the same plus import options. The option classes set
 * their defaults in their constructors, but neither profile class has a constructor, so every
 * option reference in a fresh profile is null until a caller assigns it. No member checks or
 * copies its input, and each getter returns the field itself, so editing a returned list changes
 * the options object directly.
 */
using System.Collections.Generic;

namespace App.Storage {
  /// <summary>
  /// Transfer settings: six flags plus three name lists, all read and written directly with no
  /// validation.
  /// </summary>
  internal class TransferOptions {
    private bool _isEnabled;
    private bool _isHidden;
    private bool _isReadOnly;
    private List<string> _excludedNames;
    private bool _isSilent;
    private bool _isStrict;
    private List<string> _includedNames;
    private bool _isDeferred;
    private List<string> _tags;
    public bool IsEnabled {
      get { return this._isEnabled; }
      set { this._isEnabled = value; }
    }
    public bool IsHidden {
      get { return this._isHidden; }
      set { this._isHidden = value; }
    }
    public bool IsReadOnly {
      get { return this._isReadOnly; }
      set { this._isReadOnly = value; }
    }
    /// <summary>
    /// The setter stores the given list as is, null included; only the constructor guarantees a
    /// non-null list.
    /// </summary>
    public List<string> ExcludedNames {
      get { return this._excludedNames; }
      set { this._excludedNames = value; }
    }
    public bool IsSilent {
      get { return this._isSilent; }
      set { this._isSilent = value; }
    }
    public bool IsStrict {
      get { return this._isStrict; }
      set { this._isStrict = value; }
    }
    public List<string> IncludedNames {
      get { return this._includedNames; }
      set { this._includedNames = value; }
    }
    public bool IsDeferred {
      get { return this._isDeferred; }
      set { this._isDeferred = value; }
    }
    public List<string> Tags {
      get { return this._tags; }
      set { this._tags = value; }
    }
    /// <summary>
    /// Defaults are enabled, read-only and silent set to true, and hidden, strict and deferred set
    /// to false. The excluded, included and tag lists start empty, so a default object carries no
    /// names.
    /// </summary>
    public TransferOptions() {
      this._isEnabled = true;
      this._isHidden = false;
      this._excludedNames = new List<string>();
      this._isReadOnly = true;
      this._isSilent = true;
      this._isStrict = false;
      this._includedNames = new List<string>();
      this._tags = new List<string>();
      this._isDeferred = false;
    }
  }
  /// <summary>
  /// Seven independent display flags; nothing ties one to another, so IsExpanded and IsCollapsed
  /// can hold the same value at once.
  /// </summary>
  internal class DisplayOptions {
    private bool _isVisible;
    private bool _isLocked;
    private bool _isExpanded;
    private bool _isSelected;
    private bool _isFocused;
    private bool _isPinned;
    private bool _isCollapsed;
    public bool IsVisible {
      get { return this._isVisible; }
      set { this._isVisible = value; }
    }
    public bool IsLocked {
      get { return this._isLocked; }
      set { this._isLocked = value; }
    }
    public bool IsExpanded {
      get { return this._isExpanded; }
      set { this._isExpanded = value; }
    }
    public bool IsSelected {
      get { return this._isSelected; }
      set { this._isSelected = value; }
    }
    public bool IsFocused {
      get { return this._isFocused; }
      set { this._isFocused = value; }
    }
    public bool IsPinned {
      get { return this._isPinned; }
      set { this._isPinned = value; }
    }
    public bool IsCollapsed {
      get { return this._isCollapsed; }
      set { this._isCollapsed = value; }
    }

    /// <summary>
    /// Every one of the seven flags starts true, so a caller that wants any of them off must clear
    /// it after construction.
    /// </summary>
    public DisplayOptions() {
      this._isVisible = true;
      this._isLocked = true;
      this._isExpanded = true;
      this._isSelected = true;
      this._isFocused = true;
      this._isPinned = true;
      this._isCollapsed = true;
    }
  }
  /// <summary>
  /// Two flags, both true by default.
  /// </summary>
  internal class ViewPreferences {
    private bool _autoSave;
    private bool _autoLoad;
    public bool AutoSave {
      get { return this._autoSave; }
      set { this._autoSave = value; }
    }
    public bool AutoLoad {
      get { return this._autoLoad; }
      set { this._autoLoad = value; }
    }
    public ViewPreferences() {
      this._autoSave = true;
      this._autoLoad = true;
    }
  }
  /// <summary>
  /// With no constructor, Transfer, Display, View, Label and Extra start null and IsDefault starts
  /// false, so callers must assign every part they later read.
  /// </summary>
  internal class UserProfile {
    private TransferOptions _transfer;
    private DisplayOptions _display;
    private ViewPreferences _view;
    private string _label;
    private CodecBase _extra;
    private bool _isDefault;
    public TransferOptions Transfer {
      get { return this._transfer; }
      set { this._transfer = value; }
    }
    public DisplayOptions Display {
      get { return this._display; }
      set { this._display = value; }
    }
    public ViewPreferences View {
      get { return this._view; }
      set { this._view = value; }
    }
    public string Label {
      get { return this._label; }
      set { this._label = value; }
    }
    public CodecBase Extra {
      get { return this._extra; }
      set { this._extra = value; }
    }
    public bool IsDefault {
      get { return this._isDefault; }
      set { this._isDefault = value; }
    }
  }
  /// <summary>
  /// Import settings; unlike TransferOptions, every flag here starts true.
  /// </summary>
  internal class ImportOptions {
    private bool _recursive;
    private bool _overwrite;
    private bool _verbose;
    private List<string> _filters;
    public bool Recursive {
      get { return this._recursive; }
      set { this._recursive = value; }
    }
    public bool Overwrite {
      get { return this._overwrite; }
      set { this._overwrite = value; }
    }
    public bool Verbose {
      get { return this._verbose; }
      set { this._verbose = value; }
    }
    public List<string> Filters {
      get { return this._filters; }
      set { this._filters = value; }
    }
    /// <summary>
    /// Recursive, overwrite and verbose all default to true, and Filters starts as an empty list
    /// rather than null.
    /// </summary>
    public ImportOptions() {
      this._recursive = true;
      this._overwrite = true;
      this._filters = new List<string>();
      this._verbose = true;
    }
  }
  /// <summary>
  /// Same members as UserProfile plus Import; with no constructor, all six references start null
  /// and IsDefault starts false.
  /// </summary>
  internal class SavedProfile {
    private ImportOptions _import;
    private TransferOptions _transfer;
    private DisplayOptions _display;
    private ViewPreferences _view;
    private string _label;
    private CodecBase _extra;
    private bool _isDefault;
    public ImportOptions Import {
      get { return this._import; }
      set { this._import = value; }
    }
    public TransferOptions Transfer {
      get { return this._transfer; }
      set { this._transfer = value; }
    }
    public DisplayOptions Display {
      get { return this._display; }
      set { this._display = value; }
    }
    public ViewPreferences View {
      get { return this._view; }
      set { this._view = value; }
    }
    public string Label {
      get { return this._label; }
      set { this._label = value; }
    }
    public CodecBase Extra {
      get { return this._extra; }
      set { this._extra = value; }
    }
    public bool IsDefault {
      get { return this._isDefault; }
      set { this._isDefault = value; }
    }
  }

}
