/*
 * Keeps a row of prefab views in step with a list of data items. _source and _children are
 * parallel lists: index i of one matches index i of the other. Each child's renderer component,
 * found by itemRendererType, holds its item as data. ReplaceAll destroys and rebuilds every view.
 * ReplaceAllInPlace reuses the existing views: it trims or appends at the end and only reassigns
 * data elsewhere.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

namespace Mmo.Mui
{
    public class UIList : MonoBehaviour
    {
        private readonly List<GameObject> _children = new List<GameObject>();
        private IList _source = new ArrayList(0);
        [SerializeField] private GameObject _itemPrefab;
        [SerializeField] private string _itemRendererTypeName;
        private Type _itemRendererType = typeof(IItemRenderer);

        public Type itemRendererType
        {
            get { return _itemRendererType; }
            // Also stores the type's full name in the serialized field; assigning null throws
            // because FullName is read.
            set
            {
                _itemRendererType = value;
                _itemRendererTypeName = value.FullName;
            }
        }

        /// <summary>
        /// Destroys every child view and resets both lists to empty.
        /// </summary>
        public void RemoveAll()
        {
            GuiUtils.DestroyChildren(gameObject);
            _children.Clear();
            _source = new ArrayList(0);
        }

        public void ReplaceAll(IList source)
        {
            RemoveAll();
            // A copy of the caller's list is kept, so later item edits here leave it untouched.
            _source = new ArrayList(source);
            foreach (var item in source)
            {
                var child = Instantiate<GameObject>(_itemPrefab, transform);
                _children.Add(child);
                ((IItemRenderer)child.GetComponent(itemRendererType)).data = item;
            }
        }

        public void ReplaceAllInPlace(IList newSource)
        {
            int newLen = newSource.Count;
            int len = _source.Count;
            // Removes the surplus tail by removing at newLen again and again, because each removal
            // shifts the next item down. With 5 old items and 3 new ones, index 3 is removed
            // twice.
            for (int i = newLen; i < len; i++)
            {
                RemoveItemAt(newLen);
            }

            for (int i = 0; i < newLen; i++)
            {
                // Positions past the old length are appended. With 2 old and 4 new items, indices
                // 0 and 1 are reassigned and 2 and 3 are added.
                if (i >= len)
                {
                    AddItemAt(newSource[i], i);
                }
                else
                {
                    ReplaceItemAt(newSource[i], i);
                }
            }
        }

        public void RemoveItemAt(int index)
        {
            // Out-of-range indices do nothing.
            if (index < 0 || index >= _source.Count)
            {
                return;
            }

            _source.RemoveAt(index);

            GameObject child = _children[index];
            _children.RemoveAt(index);
            DestroyObject(child);
        }

        public void ReplaceItem(object item)
        {
            if (_source == null) return;

            // Finds the item in the current source and reassigns it to that view's renderer;
            // ReplaceItemAt ignores an index outside the children range.
            ReplaceItemAt(item, CollectionUtils.IndexOf(_source, item));
        }

        void AddItemAt(object item, int index)
        {
            // An index equal to Count is allowed and appends.
            if (index < 0 || index > _source.Count)
            {
                return;
            }

            _source.Insert(index, item);
            GameObject child = Instantiate(_itemPrefab, transform);
            // Appended rather than inserted, so only adds at the end keep views aligned, as
            // ReplaceAllInPlace does.
            _children.Add(child);

            ((IItemRenderer)child.GetComponent(itemRendererType)).data = item;
        }

        public void ReplaceItemAt(object item, int index)
        {
            if (index < 0 || index >= _children.Count)
            {
                return;
            }

            _source[index] = item;

            var child = _children[index];
            ((IItemRenderer)child.GetComponent(itemRendererType)).data = item;
        }
    }
}
