// Stand-in for FairyGUI's packages: UIPackage, PackageItem and UIObjectFactory, reading the plain
// package descriptions in Resources/UI/<Pkg>.xml (format: the project's package view format), plus
// FairyGUI.Utils (XML placeholder, UBBParser).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using UnityEngine;

namespace FairyGUI
{
    /// <summary>A resource of a package: a component (with its description) or a movie clip.</summary>
    public class PackageItem
    {
        public UIPackage owner;
        public string id;
        public string name;
        /// <summary>"component" or "movieclip".</summary>
        public string type;
        /// <summary>The base type of a plain instance: component, button, label, progressbar, ...</summary>
        public string extends;
        public int width;
        public int height;
        public int frames;
        public float interval;
        internal XElement xml;

        public string url { get { return "ui://" + owner.id + id; } }
    }

    public class UIPackage
    {
        static readonly Dictionary<string, UIPackage> _byId = new Dictionary<string, UIPackage>();
        static readonly Dictionary<string, UIPackage> _byName = new Dictionary<string, UIPackage>();
        readonly List<PackageItem> _items = new List<PackageItem>();
        readonly Dictionary<string, PackageItem> _itemsById = new Dictionary<string, PackageItem>();
        readonly Dictionary<string, PackageItem> _itemsByName = new Dictionary<string, PackageItem>();

        public string id { get; private set; }
        public string name { get; private set; }
        public string assetPath { get; private set; }

        /// <summary>Reads Resources/&lt;descFilePath&gt;.xml; a package already added is returned as is.</summary>
        public static UIPackage AddPackage(string descFilePath)
        {
            foreach (var p in _byId.Values)
            {
                if (p.assetPath == descFilePath) return p;
            }
            // The description is an XML TextAsset at exactly descFilePath in this stub; FairyGUI
            // loads the binary descFilePath + "_fui" asset and then the package's textures.
            var asset = Resources.Load<TextAsset>(descFilePath);
            if (asset == null) throw new ArgumentException("UI package description '" + descFilePath + "' not found in Resources");
            var root = XDocument.Parse(asset.text).Root;
            var pkg = new UIPackage { id = PackageXml.Str(root, "id"), name = PackageXml.Str(root, "name"), assetPath = descFilePath };
            UIPackage existing;
            if (_byId.TryGetValue(pkg.id, out existing)) return existing;
            foreach (var el in root.Elements())
            {
                var item = new PackageItem
                {
                    owner = pkg,
                    id = PackageXml.Str(el, "id"),
                    name = PackageXml.Str(el, "name"),
                    type = el.Name.LocalName,
                    extends = PackageXml.Str(el, "extends") ?? "component",
                    width = PackageXml.Int(el, "width", 100),
                    height = PackageXml.Int(el, "height", 100),
                    frames = PackageXml.Int(el, "frames", 0),
                    interval = PackageXml.Float(el, "interval", 0.1f),
                    xml = el
                };
                pkg._items.Add(item);
                pkg._itemsById[item.id] = item;
                pkg._itemsByName[item.name] = item;
            }
            _byId[pkg.id] = pkg;
            _byName[pkg.name] = pkg;
            return pkg;
        }

        /// <summary>
        /// Only the lookup tables are emptied in this stub; FairyGUI also disposes each package,
        /// unloading its loaded resources.
        /// </summary>
        public static void RemoveAllPackages()
        {
            _byId.Clear();
            _byName.Clear();
        }

        public static UIPackage GetById(string id)
        {
            UIPackage pkg;
            return id != null && _byId.TryGetValue(id, out pkg) ? pkg : null;
        }

        public static UIPackage GetByName(string name)
        {
            UIPackage pkg;
            return name != null && _byName.TryGetValue(name, out pkg) ? pkg : null;
        }

        public static GObject CreateObject(string pkgName, string resName)
        {
            var pkg = GetByName(pkgName);
            // A package that is not loaded throws here, while FairyGUI's CreateObject returns
            // null.
            if (pkg == null) throw new InvalidOperationException("UI package '" + pkgName + "' is not loaded (creating '" + resName + "')");
            return pkg.CreateObject(resName);
        }

        public static GObject CreateObjectFromURL(string url)
        {
            var item = GetItemByURL(url);
            // An unknown URL throws here, while FairyGUI's CreateObjectFromURL returns null.
            if (item == null) throw new InvalidOperationException("No loaded UI package has the resource " + url);
            return item.owner.Create(item);
        }

        /// <summary>The item at "ui://" + package id (8 chars) + item id, or null.</summary>
        public static PackageItem GetItemByURL(string url)
        {
            if (url == null || !url.StartsWith("ui://") || url.Length <= 13) return null;
            var pkg = GetById(url.Substring(5, 8));
            return pkg != null ? pkg.GetItem(url.Substring(13)) : null;
        }

        public GObject CreateObject(string resName)
        {
            var item = GetItemByName(resName);
            // A missing resource throws here, while FairyGUI logs an error and returns null.
            if (item == null) throw new ArgumentException("Resource '" + resName + "' is not in UI package '" + name + "'");
            return Create(item);
        }

        public PackageItem GetItem(string itemId)
        {
            PackageItem item;
            return _itemsById.TryGetValue(itemId, out item) ? item : null;
        }

        public PackageItem GetItemByName(string resName)
        {
            PackageItem item;
            return _itemsByName.TryGetValue(resName, out item) ? item : null;
        }

        GObject Create(PackageItem item)
        {
            var obj = UIObjectFactory.NewObject(item);
            obj.packageItem = item;
            obj.name = item.name;
            obj.InitSize(item.width, item.height);
            obj.ConstructFromResource();
            return obj;
        }

        /// <summary>Creates a child described by an element of a component, with its attributes applied.</summary>
        internal static GObject CreateChild(XElement el, UIPackage pkg)
        {
            string kind = el.Name.LocalName;
            string url = PackageXml.Str(el, "url");
            GObject obj;
            switch (kind)
            {
                case "graph": obj = new GGraph(); break;
                case "image": obj = new GImage(); break;
                case "text": obj = new GTextField(); break;
                case "richtext": obj = new GRichTextField(); break;
                case "input": obj = new GTextInput(); break;
                case "loader": obj = new GLoader(); break;
                case "group": obj = new GGroup(); break;
                case "list": obj = new GList(); break;
                case "combobox": obj = new GComboBox(); break;
                case "button": obj = new GButton(); break;
                case "label": obj = new GLabel(); break;
                case "progressbar": obj = new GProgressBar(); break;
                case "movieclip": obj = url != null ? CreateObjectFromURL(url) : new GMovieClip(); break;
                case "component":
                    if (url == null) throw new InvalidOperationException("Component child '" + PackageXml.Str(el, "name") + "' in package '" + pkg.name + "' has no url");
                    if (GetItemByURL(url) == null) throw new InvalidOperationException("UI resource " + url + " (child '" + PackageXml.Str(el, "name") + "' in package '" + pkg.name + "') is not in a loaded package");
                    obj = CreateObjectFromURL(url);
                    break;
                default: throw new InvalidOperationException("Unknown child element <" + kind + "> in UI package '" + pkg.name + "'");
            }
            obj.name = PackageXml.Str(el, "name") ?? string.Empty;
            obj.SetXY(PackageXml.Float(el, "x", 0), PackageXml.Float(el, "y", 0));
            obj.InitSize(PackageXml.Float(el, "width", obj.packageItem != null ? obj.width : 100), PackageXml.Float(el, "height", obj.packageItem != null ? obj.height : 100));
            obj.visible = PackageXml.Bool(el, "visible", true);
            obj.touchable = PackageXml.Bool(el, "touchable", true);
            obj.alpha = PackageXml.Float(el, "alpha", 1);
            var pivot = PackageXml.Str(el, "pivot");
            if (pivot != null) obj.SetPivot(float.Parse(pivot.Split(',')[0], CultureInfo.InvariantCulture), float.Parse(pivot.Split(',')[1], CultureInfo.InvariantCulture));
            var text = PackageXml.Str(el, "text") ?? PackageXml.Str(el, "title");
            if (text != null) obj.text = text;
            var data = PackageXml.Str(el, "data");
            if (data != null) obj.data = data;

            var list = obj as GList;
            if (list != null)
            {
                list.defaultItem = PackageXml.Str(el, "item");
                var sel = PackageXml.Str(el, "selection");
                list.selectionMode = sel == "multiple" ? ListSelectionMode.Multiple : sel == "none" ? ListSelectionMode.None : ListSelectionMode.Single;
                foreach (var it in el.Elements("item"))
                {
                    var item = list.AddItemFromPool();
                    var title = PackageXml.Str(it, "title");
                    if (title != null) item.text = title;
                }
            }
            var combo = obj as GComboBox;
            var items = PackageXml.Str(el, "items");
            if (combo != null && items != null) combo.items = items.Split('|');

            var ctrls = PackageXml.Str(el, "controllers");
            if (!string.IsNullOrEmpty(ctrls))
            {
                var com = obj as GComponent;
                foreach (var pair in ctrls.Split(','))
                {
                    var kv = pair.Split('=');
                    var c = com != null ? com.GetController(kv[0].Trim()) : null;
                    if (c == null || kv.Length != 2) throw new InvalidOperationException("Child '" + obj.name + "' in package '" + pkg.name + "' has no controller for '" + pair + "'");
                    c.selectedIndex = int.Parse(kv[1].Trim(), CultureInfo.InvariantCulture);
                }
            }
            return obj;
        }
    }

    /// <summary>Attribute reading for the package descriptions.</summary>
    internal static class PackageXml
    {
        public static string Str(XElement el, string attr)
        {
            var a = el.Attribute(attr);
            return a != null ? a.Value : null;
        }

        public static int Int(XElement el, string attr, int def)
        {
            var s = Str(el, attr);
            return s != null ? int.Parse(s, CultureInfo.InvariantCulture) : def;
        }

        public static float Float(XElement el, string attr, float def)
        {
            var s = Str(el, attr);
            return s != null ? float.Parse(s, CultureInfo.InvariantCulture) : def;
        }

        public static bool Bool(XElement el, string attr, bool def)
        {
            var s = Str(el, attr);
            return s != null ? s == "true" || s == "1" : def;
        }
    }

    public static class UIObjectFactory
    {
        static readonly Dictionary<string, Type> _extensions = new Dictionary<string, Type>();

        /// <summary>Instances of the item at this URL are created as the given GComponent subclass.</summary>
        public static void SetPackageItemExtension(string url, Type type)
        {
            if (url == null) throw new ArgumentNullException("url");
            _extensions[url] = type;
        }

        /// <summary>The registered extension class, or a plain object of the item's base type.</summary>
        public static GObject NewObject(PackageItem item)
        {
            Type type;
            if (_extensions.TryGetValue(item.url, out type)) return (GObject)Activator.CreateInstance(type);
            if (item.type == "movieclip") return new GMovieClip();
            // Only these base types are told apart in this stub, and any other, such as a slider,
            // gives a plain GComponent; FairyGUI chooses from the item's object type and also
            // creates GImage, GSlider and other objects.
            switch (item.extends)
            {
                case "button": return new GButton();
                case "label": return new GLabel();
                case "progressbar": return new GProgressBar();
                case "scrollbar": return new GScrollBar();
                case "combobox": return new GComboBox();
                case "window": return new Window();
                default: return new GComponent();
            }
        }
    }
}

namespace FairyGUI.Utils
{
    /// <summary>The parameter type of ConstructFromXML; the stand-in always passes null.</summary>
    public class XML
    {
    }

    /// <summary>UBB markup ([b]..[/b], [color=#f00]..[/color], ...): Parse strips the tags.</summary>
    public class UBBParser
    {
        /// <summary>
        /// Only the shared instance exists in this stub, with no Parse method; FairyGUI's
        /// UBBParser.Parse turns the tags into HTML-style markup for rich text.
        /// </summary>
        public static UBBParser inst = new UBBParser();

        public UBBParser() { }
    }
}
