/*
 * Builds one child object from a prefab for each item of a data source and hands each item to the
 * child's renderer component, whose type comes from a serialized type name. Children keep the
 * source's enumeration order, which lets a single item be re-rendered by its position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Mmo;
using UnityEngine;
using UnityEngine.Serialization;

namespace RedLottery
{
    /// <summary>
    /// 列表管理类.
    /// </summary>
    public class UIList : MonoBehaviour
    {
        private readonly List<GameObject> _children = new List<GameObject>();

        [SerializeField, FormerlySerializedAs("childPrefab")]
        private GameObject _childPrefab;

        [SerializeField, FormerlySerializedAs("itemRendererTypeName")]
        private string _itemRendererTypeName;

        private IEnumerable _source;

        private Type _itemRendererType;

        public Type itemRendererType
        {
            get
            {
                if (_itemRendererType == null && !string.IsNullOrEmpty(_itemRendererTypeName))
                {
                    // Type.GetType needs an assembly-qualified name unless the type is in the
                    // calling assembly or mscorlib; a name it cannot resolve yields null.
                    _itemRendererType = Type.GetType(_itemRendererTypeName);
                }
                return _itemRendererType;
            }
            set
            {
                _itemRendererType = value;
                _itemRendererTypeName = value.FullName;
            }
        }

        public void RemoveAll()
        {
            GuiUtils.DestroyChildren(gameObject);
            _children.Clear();
            _source = null;
        }

        public void ReplaceAll(IEnumerable source)
        {
            RemoveAll();
            // The source is kept by reference, so ReplaceItem looks up positions in its current
            // contents; those positions match the children only while the source is unchanged.
            _source = source;

            foreach (object item in source)
            {
                GameObject child = Instantiate(_childPrefab, transform);
                _children.Add(child);

                // Each prefab instance must carry a component of itemRendererType that implements
                // IItemRenderer, or the cast or the data assignment fails.
                IItemRenderer render = (IItemRenderer)child.GetComponent(itemRendererType);
                render.data = item;
            }
        }

        public void ReplaceItem(object item)
        {
            if (_source == null)
            {
                return;
            }
            ReplaceItemAt(item, CollectionUtils.IndexOf(_source, item));
        }

        public void ReplaceItemAt(object item, int index)
        {
            // An index outside the children range, including a negative one, is ignored.
            if (index < 0 || index >= _children.Count)
            {
                return;
            }
            GameObject child = _children[index];
            IItemRenderer render = (IItemRenderer)child.GetComponent(itemRendererType);
            render.data = item;
        }
    }

}
