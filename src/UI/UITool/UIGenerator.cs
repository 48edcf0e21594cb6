/*
 * Builds the text of C# member code for a Unity UI script from a Transform hierarchy. A selection
 * is first narrowed to its shallowest transform. ScreeningOfNode then walks that transform's
 * descendants, skips filtered or excluded ones, and wraps each kept one in a Node. Each Node's
 * TypeNode detects the component type and prebuilds a field declaration, a Find line and, for
 * buttons, listener code. Nodes are sorted by type id so JoiningTogether can emit them grouped by
 * type. ScreeningOfNode rebuilds the node list and the static name list on every call, so it must
 * run before JoiningTogether.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public  class UIGenerator
{
    /// <summary>
    /// One entry per kept transform; _TypeId is copied from _TypeNode.getType() and is the only key
    /// used for sorting.
    /// </summary>
    private class Node//树节点的数据结构
    {

        public int _TypeId;          //树节点类型的ID

        public Transform _transform; //节点的Transfom

        public string _path;         //节点到跟节点的路径

        public TypeNode _TypeNode;//树节点

    }
    /// <summary>
    /// Orders nodes by ascending _TypeId; equal ids compare as 0, and List.Sort does not keep their
    /// original order.
    /// </summary>
    private class sortComparer : IComparer<Node>//节点的比较器
    {
        public int Compare(Node AF1, Node AF2)
        {
            int _result=0;
            if(AF1._TypeId>AF2._TypeId)
            {
                _result=1;
            }
            else if (AF1._TypeId<AF2._TypeId)
            {
                _result=-1;
            }
            return _result;
        
        }
    }
    /// <summary>
    /// The numeric values matter: getType multiplies them by 100, so they decide the order of the
    /// type groups in the generated text.
    /// </summary>
    private enum NodeType   //节点的类型
    {
        _Button=1,
        _Image=2, 
        _BigImage=3, 
        _Text=4, 
        _GridLayoutGroup=5, 
        _Slider=6,
        _Transform=7, 
        _GameObject=8,
    }
    private class TypeNode//控件的节点类型
    {

        public NodeType _type;   //控件类型
        public string _GlobalName = string.Empty;        //全局的名字
        public string _MyName = string.Empty;        //自己的名字
        public string _AwakeFind = string.Empty;        //Awake内部查找的内容
        public string _EnableRegistered = string.Empty;       //OnEnable内部注册内容
        public string _DisableCancellation = string.Empty;     //OnDisable内部注销内容
        public string _GlobalFunction = string.Empty;        //全局函数的内容
        /// <summary>
        /// Stays 0 unless NameRepeat had to rename; it then holds the try count and is added to the
        /// type id.
        /// </summary>
        private int sortId;
        public TypeNode(Node _node)
        {
            Structure(_node, getObjType(_node._transform));
        }
        /// <summary>
        /// Passing _Transform means "detect it": the parameter is replaced by getObjType, so
        /// Structure only receives a detected type from this constructor.
        /// </summary>
        public TypeNode(Node _node, NodeType _type)
        {
            if (_type == NodeType._Transform)
            {
                _type = getObjType(_node._transform);
            }
             Structure(_node, _type);
        }

        /// <summary>
        /// Checks run in this order, so an object with both a Button and an Image is typed as
        /// Button. Objects with none of the three components become GameObject.
        /// </summary>
        private NodeType getObjType(Transform obj)
        {
            if (obj.GetComponent<UnityEngine.UI.Button>())
            {
                return NodeType._Button;
            }
            if (obj.GetComponent<UnityEngine.UI.Image>())
            {
                 return NodeType._Image;
            }

            if (obj.GetComponent<UnityEngine.UI.Text>())
            {
                return NodeType._Text;
            }
            return NodeType._GameObject;

        }
        /// <summary>
        /// Fills the code snippets for one node. _TypeName becomes the declared type and the
        /// GetComponent type, and _PreName becomes the suffix of the field name.
        /// </summary>
        private void Structure(Node _node, NodeType __type)
        {
            string _TypeName = string.Empty;
            string _PreName = string.Empty;
            switch (__type)
            {

                case NodeType._Button:
                    {
                        _TypeName = "Button";
                        _PreName = "B";
                        _type = NodeType._Button;
                    }
                    break;
                case NodeType._Image:
                    {
                        _TypeName = "Image";
                        _PreName = "I";
                        _type = NodeType._Image;
                    }
                    break;
                case NodeType._BigImage:
                    {

                    }
                    break;
                case NodeType._Text:
                    {
                        _TypeName = "Text";
                        _PreName = "T";
                        _type = NodeType._Text;
                    }
                    break;
                case NodeType._GridLayoutGroup:
                    {
                        _TypeName = "GridLayoutGroup";
                        _PreName = "G";
                        _type = NodeType._GridLayoutGroup;
                    }
                    break;
                case NodeType._Slider:
                    {


                    }
                    break;
                case NodeType._Transform:
                    {
                        _TypeName = "Transform";
                        _PreName = string.Empty;
                        _type = NodeType._Transform;
                    }
                    break;
                case NodeType._GameObject:
                    {
                        _TypeName = "GameObject";
                        _PreName = string.Empty;
                        _type = NodeType._GameObject;
                    }
                    break;
                default:
                {
                    _TypeName = "Transform";
                    _PreName = string.Empty;
                    _type = NodeType._Transform;
                   }
                    break;
            }
            // For example, a Button named "Close" gives "m_closeB" and a Text named "Title" gives
            // "m_titleT"; GameObject adds no suffix.
            _MyName = "m_" +  CLL(_node._transform.name) + _PreName;
            _MyName = NameRepeat(_MyName, _node._transform, _PreName);
            _GlobalName = "private " + _TypeName + " " + _MyName + ";";//全局名字

            // Transform fields take the Find result directly and GameObject fields take its
            // .gameObject. Every other type is fetched with GetComponent and cast with as.
            if (__type == NodeType._Transform)
            {
                _AwakeFind = _MyName + " = _transform.Find(\"" + _node._path + "\");";//awake中查找的定义
            }
            else
            if (__type == NodeType._GameObject)
            {
                _AwakeFind = _MyName + " = _transform.Find(\"" + _node._path + "\").gameObject;";//awake中查找的定义
            }
            else
            {
                _AwakeFind = _MyName + " = _transform.Find(\"" + _node._path + "\").GetComponent(typeof(" + _TypeName + ")) as " + _TypeName + ";";//awake中查找的定义

            }

            // Only buttons get listener code. The handler name uses the transform name with its
            // first letter raised, so "close" gives "ResponseClose".
            if (__type == NodeType._Button)//onEnable中注册的定义
            { 
                _EnableRegistered = _MyName + ".onClick.AddListener(Response" + CFL(_node._transform.name)  + ");";

                _DisableCancellation =_MyName +".onClick.RemoveAllListeners();";//onDisable中注销的定义

                _GlobalFunction = "private void Response" + CFL(_node._transform.name) + "() \n{\n\t Debug.Log(\"OK + " + _MyName + "\"); \n}";//响应函数的定义
            }

        }
       
        /// <summary>
        /// Substring(0, 1) needs a non-empty string; a one-letter string gives just that letter
        /// changed.
        /// </summary>
        public string  CFL(string str)//首字母变大写
        {
            return  str = str.Substring(0, 1).ToUpper() + str.Substring(1);
        }
        public string  CLL(string str)//首字母变小写
        {
           return str = str.Substring(0, 1).ToLower() + str.Substring(1);
  
        }
        /// <summary>
        /// Trace for a second "m_closeB" under a parent named "Panel": first try "m_PanelCloseB"
        /// (sortId 1), then "m_PanelCloseB1" (sortId 2), "m_PanelCloseB2" (sortId 3), and so on.
        /// The first unused name is recorded in _namelist and returned.
        /// </summary>
        public string NameRepeat(string _name,Transform _transform,string _typeN)             //命名重复判定函数
        {
            string _newName=string.Empty;
           
            if (_namelist.Contains(_name))
            {
                int _index=0;
                while (true)
                {
                    string _Test=string.Empty;
                    if (_index==0)
                    {
                        _Test = "m_" + _transform.parent.name + CFL(_transform.name) + _typeN;
                        _index++;
                        sortId = _index;
                    }
                    else
                    {
                        _Test = "m_" + _transform.parent.name + CFL(_transform.name) + _typeN + _index;
                        _index++;
                        sortId=_index;
                    }
                    if (!_namelist.Contains(_Test))
                    {
                        _newName = _Test;
                        _namelist.Add(_Test);
                        break;
                    }
                }
            }
            else
            {
                _newName = _name;
                _namelist.Add(_newName);
            }
                return _newName;
        }
        public int getType()
        {
            // For example, a Button with no rename gives 1*100+0 = 100, and a renamed Text with
            // sortId 2 gives 402.
            int _id = (int)_type * 100 + sortId;
            return _id;
        }
    }


    #region 短类变量
    private List<Node> _allNodeContainer = new List<Node>();//树节点容器
    /// <summary>
    /// Static so that each TypeNode can check names against every field already created;
    /// ScreeningOfNode replaces it at the start of each run.
    /// </summary>
    private static List<string> _namelist = new List<string>();//所用命名过的对象
    #endregion
    private static UIGenerator instance = null;
    /// <summary>
    /// Created lazily on first access, with no locking.
    /// </summary>
    public static UIGenerator Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIGenerator();
            }
            return instance;
        }
    }
    #region//功能函数

    /// <summary>
    /// 批量制造
    /// </summary>
    public string Manufacturing(Transform[] SelectionAsset)//制造响应代码
    {
        // Picks the selected transform with the smallest depth below its scene root. On a tie the
        // strict < keeps the earliest one in the array.
        int min = 999;
        int index = 0;
        Transform tmpTsfm = null;
        List<string> _ExclusionLists = new List<string>();
        for (int i = 0; i < SelectionAsset.Length; i++)
        {
            int depth = getDepth(SelectionAsset[i]);
            if (depth < min)
            {
                min = depth;
                index = i;
            }

        }
        // Every other selection is passed on only by name, so it works as an exclusion filter on
        // paths under the chosen transform.
        for (int i = 0; i < SelectionAsset.Length; i++)
        {
            if (i == index)
                tmpTsfm = (SelectionAsset[i]);
            else
            {
                _ExclusionLists.Add(SelectionAsset[i].name);
            }
        }
        string _str = Manufacturing(tmpTsfm, _ExclusionLists);
        return _str;
    }
    /// <summary>
    /// Counts parent steps from _node up to the first ancestor whose name equals _pre's name, or
    /// the root's name if _pre is null. For example, Canvas/Panel/Close gives 2. Names are
    /// compared, not references.
    /// </summary>
    private int getDepth(Transform _node, Transform _pre = null)
    {
        int result = 0;
        Transform _tp = null;
        string _Pname = _node.root.name;
        if (_pre != null)
        {
            _Pname = _pre.name;
        }

        if (_Pname != _node.name)
        {
            _tp = _node;
            _tp = _tp.parent;
            result++;
            while (!_Pname.Equals(_tp.name.ToString()))
            {
                result++;
                _tp = _tp.parent;
            }
        }
        return result;

    }
    public string Manufacturing(Transform _node,List<string> _ExclusionLists=null)
    {

        //设定过滤 Exception
        ScreeningOfNode(_node, _ExclusionLists);

        return JoiningTogether();

    }
    public void ScreeningOfNode(Transform _node, List<string> _ExclusionLists = null)
    {
        // Both lists are reset here, so results from a previous run never leak into this one.
        _allNodeContainer = new List<Node>();
        _namelist = new List<string>();
        Transform[] _allNode = _node.GetComponentsInChildren<Transform>();
        // With no children, the node itself is emitted, and its path is built from the scene root
        // rather than from itself.
        if (_allNode.Length == 1)
        {
            Node _nodeC = new Node();
            _nodeC._transform = _allNode[0];
            _nodeC._path = RootPath(_allNode[0]);
            _nodeC._TypeNode = new TypeNode(_nodeC, NodeType._Transform);
            _nodeC._TypeId = _nodeC._TypeNode.getType();
            _allNodeContainer.Add(_nodeC);
        }
        else
        {
            for (int i = 0; i < _allNode.Length; i++)
            {
                // Filter drops the start node, since GetComponentsInChildren includes it, along
                // with anything sharing its name or not starting with an uppercase letter.
                if (Filter(_allNode[i], _node))//过滤模块
                {
                    continue;
                }
                Node _nodeC = new Node();
                _nodeC._transform = _allNode[i];
                _nodeC._path = RootPath(_allNode[i], _node);
                bool _bl = false;
                if (_ExclusionLists != null && _ExclusionLists.Count > 0)
                {

                    // Matches on the text "Name/" anywhere in the relative path. This drops
                    // descendants of a transform with that name, but not a node whose path is just
                    // that name.
                    for (int k = 0; k < _ExclusionLists.Count; k++)
                    {
                        if (_nodeC._path.Contains(_ExclusionLists[k] + "/"))
                        {
                            _bl = true;
                            break;
                        }
                    }
                }
                if (_bl)
                {
                    continue;
                }
                _nodeC._TypeNode = new TypeNode(_nodeC);
                _nodeC._TypeId = _nodeC._TypeNode.getType();
                _allNodeContainer.Add(_nodeC);
            }
            // Sorting groups nodes by type, which lets JoiningTogether add a blank line at each
            // type change.
            _allNodeContainer.Sort(0, _allNodeContainer.Count, new sortComparer());
        }
    }
    /// <summary>
    /// Returns true when the node must be skipped.
    /// </summary>
    private bool Filter(Transform name,Transform perNmae)//判定是否合格的函数
    {

            if (perNmae.name == name.name)
            {
                return true;
            }

            if (!isCapital(name.name))
            {
                return true;
            }
            return false;
    }
    /// <summary>
    /// Only ASCII A–Z counts as capital, and an empty name makes _ch[0] throw.
    /// </summary>
    private bool isCapital(string name)
    {
        char[] _ch = name.ToCharArray();
        if (_ch[0] >= 'A' && _ch[0] <= 'Z')
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    
    /// <summary>
    /// Builds the slash path from _node up to, but not including, _root, by matching names. For
    /// example, with root "Panel", node Panel/Bg/Close gives "Bg/Close"; a node named like the root
    /// gives "".
    /// </summary>
    public string RootPath(Transform _node,Transform _root=null)//获取路径的函数
    {
        string _result=string.Empty;
        Transform _tp=null;
        if (_root==null)
        {
            _root=_node.root;
        }
        string _Pname = _root.name;
        if (_Pname!=_node.name)
        {
            _tp=_node;
            _result=_tp.name;
            _tp=_tp.parent;
            while (!_Pname.Equals(_tp.name.ToString())) 
            {
                _result="" +  _result.Insert(0,_tp.name+"/");
                _tp=_tp.parent;
            }
        }
        return _result;
    }
    /// <summary>
    /// Must run after ScreeningOfNode, because it only reads the already sorted _allNodeContainer.
    /// </summary>
    public string JoiningTogether()//制造剧本
    {
        string _Gprivate = "Transform _transform;\n";
        string _AwakeFind = "void init()\n{\n _transform=transform;\n";
        string _EnableRegist = "void RegisterAllMessages()\n{\n";
        string _DisableLogout = " void UnregisterAllMessages()\n{\n";
        string _OnClick=string.Empty;
        
       // Starts as _Transform, so the first group gets a leading blank line unless it is a
       // Transform group.
       NodeType _Ntype = NodeType._Transform;
       for (int i = 0; i < _allNodeContainer.Count; i++)
       {
           if (_Ntype != _allNodeContainer[i]._TypeNode._type)
           {
               _Ntype =_allNodeContainer[i]._TypeNode._type;
               _Gprivate += "\n";
               _AwakeFind += "\n";
           }
           _Gprivate += _allNodeContainer[i]._TypeNode._GlobalName+'\n';
           _AwakeFind += _allNodeContainer[i]._TypeNode._AwakeFind+'\n';
           // Only button nodes add to the register, unregister and handler sections; other types
           // are skipped there.
           if (_allNodeContainer[i]._TypeNode._type==NodeType._Button)
           {
               _EnableRegist += _allNodeContainer[i]._TypeNode._EnableRegistered+'\n';
               _DisableLogout += _allNodeContainer[i]._TypeNode._DisableCancellation+'\n';
               _OnClick += _allNodeContainer[i]._TypeNode._GlobalFunction+'\n';
           }
       }
       _AwakeFind += "}";
       _EnableRegist += "}";
       _DisableLogout += "}";


        // In the generated code, listeners are added once from Awake and removed in OnDestroy. The
        // generated OnDisable is empty.
        string _ObjUnitalization = "void Awake()\n{\ninit();\nRegisterAllMessages();\nexecuteInit();\n}\nvoid OnEnable()\n{\nmReset();\n}\nvoid OnDisable()\n{\n}\nvoid OnDestroy()\n{\nUnregisterAllMessages();\n}\n";
        string _Initialization = "private void executeInit()\n{\n}\nprivate void mReset()\n{\n}\n";
        string _Chunk = "\n//----------------------------------------------------------------------\n";

        // Final order: fields, separator, lifecycle methods, init, RegisterAllMessages,
        // UnregisterAllMessages, separator, stubs, separator, click handlers.
        string _EntireClip = _Gprivate + _Chunk + _ObjUnitalization +"\n"+ _AwakeFind + "\n" + _EnableRegist +"\n"+ _DisableLogout + _Chunk + _Initialization + _Chunk + _OnClick;
        
        return _EntireClip; 

    }
    #endregion

}
