using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Zalrevik
{
    /// <summary>
    /// Null-tolerant collection helpers; most return null or false for null input instead of
    /// throwing.
    /// </summary>
    public static class CollectionUtils
    {
        private const int SHUFFLE_THRESHOLD = 5;

        /// <summary>
        /// 随机排序
        /// </summary>
        public static void Shuffle(IList list, Random rnd = null)
        {
            // Pass a seeded Random when the order must be repeatable.
            if (rnd == null)
            {
                rnd = new Random();
            }
            // Lists with 0 or 1 items are left unchanged.
            for (var i = list.Count; i > 1; i--)
            {
                Swap(list, i - 1, rnd.Next(i));
            }
        }

        private static void Swap(IList list, int i, int j)
        {
            var temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }

        //
        // 摘要:
        //     Adds all of the elements in an array to the specified collection.
        //
        // 参数:
        //   collection:
        //     The collection to which the new elements should be added.
        //
        //   array:
        //     The array of elements to add.
        //
        //   T:
        //     The type of the elements in the source array.
        //
        // 返回结果:
        //     true, 元素已经成功添加到集合; 否则, false.
        //
        /// <summary>
        /// array数组加入到collection集合
        /// </summary>
        public static bool AddAll<T, P>(ICollection<P> collection, T[] array) where T : P
        {
            // False means nothing was added; true is returned even for an empty array.
            if (collection == null || array == null)
            {
                return false;
            }

            foreach (var item in array)
            {
                collection.Add(item);
            }

            return true;
        }

        /// <summary>
        /// 增加集合other所有元素到集合collection
        /// </summary>
        public static void AddAll<T, P>(ICollection<P> collection, IEnumerable<T> other) where T : P
        {
            // A null collection or null source is ignored without an error.
            if (collection == null || other == null)
            {
                return;
            }

            foreach (T item in other)
            {
                collection.Add(item);
            }
        }
        //
        // 摘要:
        //     Copies the elements of a collection to a new array of a specified type.
        //
        //
        // 参数:
        //   collection:
        //     The collection to copy the elements from.
        //
        // 类型参数:
        //   T:
        //     The type of the elements of the target array.
        //
        /// <summary>
        /// 将集合collection中的元素拷贝到一个指定类型的新数组中
        /// </summary>
        public static T[] ToArray<T>(ICollection<T> collection)
        {
            if (collection == null)
            {
                return null;
            }
            // Every element is passed through ConvertUtils so that the array holds exactly T.
            Type type = typeof(T);
            System.Array array = System.Array.CreateInstance(type, collection.Count);
            int index = 0;
            foreach (T item in collection)
            {
                array.SetValue(ConvertUtils.ConvertTo(item, type), index++);
            }

            return (T[])array;
        }

        /// <summary>
        /// 转换数组类型
        /// </summary>
        public static object ToArray(ICollection collection, Type elementType)
        {
            if (collection == null)
            {
                return null;
            }
            Array array = System.Array.CreateInstance(elementType, collection.Count);
            int index = 0;
            foreach (var item in collection)
            {
                array.SetValue(ConvertUtils.ConvertTo(item, elementType), index++);
            }

            return array;
        }

        /// <summary>
        /// 按指定谓词条件查找并返回集合中的第一条数据
        /// </summary>
        public static T Find<T>(IEnumerable<T> collection, Predicate<T> predicate)
        {
            // A null collection gives default(T) before the predicate is checked; a null predicate
            // throws only when the collection is not null.
            if (collection == null)
            {
                return default(T);
            }
            if (predicate == null)
            {
                throw new ArgumentNullException("predicate");
            }
            foreach (T item in collection)
            {
                if (predicate(item))
                {
                    return item;
                }
            }

            // default(T) also comes back when an item matches but equals default, so a match
            // cannot be told apart from no match.
            return default(T);
        }

        /// <summary>
        /// 按指定谓词条件查找并返回集合中的所有数据
        /// </summary>
        public static List<T> FindAll<T>(IEnumerable<T> collection, Predicate<T> predicate)
        {
            // Null input returns null, not an empty list.
            if (collection == null)
            {
                return null;
            }
            if (predicate == null)
            {
                throw new Exception("predicate null");
            }
            List<T> list = new List<T>();
            foreach (T item in collection)
            {
                if (predicate(item))
                {
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// 过滤并收集自定义处理后的新列表
        /// </summary>
        public static IList<O> Collect<I, O>(IEnumerable<I> inputCollection, TransformerFunc<I, O> transformer)
        {
            if (inputCollection == null)
            {
                return null;
            }
            IList<O> list = new List<O>();
            foreach (var item in inputCollection)
            {
                list.Add(transformer(item));
            }
            return list;
        }

        //
        // 摘要:
        //     Converts the array to a string with the given delimiter between each value.
        //
        // 参数:
        //   array:
        //     The collection to convert, or null.
        //
        //   delimiter:
        //     The delimiter to put between each value.
        //
        // 返回结果:
        //     The converted string.
        /// <summary>
        /// 将数组转换为字符串，在每个值之间使用给定的分隔符进行分隔 默认分隔符逗号
        /// </summary>
        public static string ToString(IDictionary o, string delimiter = ",")
        {
            if (o == null)
            {
                return "null";
            }
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("[");
            foreach (var item in o)
            {
                // Length above 1 means an item has already been written after "[", so a delimiter
                // is needed; for example {a,b} gives "[a,b]".
                if (stringBuilder.Length > 1)
                {
                    stringBuilder.Append(delimiter);
                }

                // Dictionary entries print as DictionaryEntry, not as key and value.
                stringBuilder.Append(item);
            }

            stringBuilder.Append("]");
            return stringBuilder.ToString();
        }

        public static string ToString(this IEnumerable o, string delimiter = ",")
        {
            if (o == null)
            {
                // Gives the text "null" so the result can go straight into logs.
                return "null";
            }

            var stringBuilder = new StringBuilder();
            stringBuilder.Append("[");
            foreach (var item in o)
            {
                if (stringBuilder.Length > 1)
                {
                    stringBuilder.Append(delimiter);
                }

                stringBuilder.Append(item);
            }

            stringBuilder.Append("]");
            return stringBuilder.ToString();
        }

        //
        // 摘要:
        //     Converts a list of elements to a map of {KeyType -> Element} based upon a given
        //     key.
        //
        // 参数:
        //   <typeparam name="TKey">key类型</typeparam>
        //
        //   <typeparam name="TItem">value类型</typeparam>
        //
        // 返回结果:
        //     The map of key to item.

        /// <summary>
        /// 将集合source转换为map集合 通过keyGetter定义key
        /// </summary>
        public static IDictionary<TKey, TItem> ToMap<TItem, TKey>(IEnumerable<TItem> source, TransformerFunc<TItem, TKey> keyGetter)
        {
            IDictionary<TKey, TItem> dictionary = new Dictionary<TKey, TItem>();
            foreach (TItem item in source)
            {
                TKey key = keyGetter(item);
                dictionary[key] = item;
            }

            return dictionary;
        }

        /// <summary>
        /// 将集合source根据keyMapper valueMapper转换为map集合
        /// </summary>
        public static IDictionary ToMap(IEnumerable source, Func<object, object> keyMapper, Func<object, object> valueMapper, Type keyType, Type valueType)
        {
            Type type = default(Type);
            // Uses a SortedDictionary only when the key type derives from Comparer; otherwise a
            // Dictionary.
            if (typeof(System.Collections.Comparer).IsAssignableFrom(keyType))
            {
                type = typeof(SortedDictionary<,>);
            }
            else
            {
                type = typeof(Dictionary<,>);
            }
            var dictionary = (IDictionary)Activator.CreateInstance(type.MakeGenericType(new Type[] { keyType, valueType }));
            foreach (var item in source)
            {
                // A later item with the same key replaces the earlier one.
                dictionary[keyMapper(item)] = valueMapper(item);
            }

            return dictionary;
        }

        /// <summary>
        /// 将集合source转换为map集合 通过keyGetter定义keyvalueGetter定义value
        /// </summary>
        public static IDictionary<TKey, TValue> ToMap<TItem, TKey, TValue>(this IEnumerable<TItem> source, TransformerFunc<TItem, TKey> keyGetter, TransformerFunc<TItem, TValue> valueGetter)
        {
            IDictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();
            foreach (TItem item in source)
            {
                TKey key = keyGetter(item);
                dictionary[key] = valueGetter(item);
            }

            return dictionary;
        }

        /// <summary>
        /// 返回List集合中第一条符合条件项的位置
        /// </summary>
        public static int FindIndex<T>(IEnumerable<T> items, Predicate<T> match)
        {
            // Copies the sequence first, so it is enumerated once in full even when the first item
            // matches.
            var _items = new List<T>(items);
            return _items.FindIndex(match);
        }

        /// <summary>
        /// 将一个字典装入另一个字典
        /// </summary>
        public static void AddAll<TKey, TValue>(this IDictionary<TKey, TValue> map, IDictionary<TKey, TValue> elements)
        {
            if (map == null || elements == null)
            {
                return;
            }
            foreach (KeyValuePair<TKey, TValue> element in elements)
            {
                map[element.Key] = element.Value;
            }
        }

        /// <summary>
        /// 找到目标对象序列
        /// </summary>
        public static int IndexOf(IEnumerable source, object target)
        {
            // Returns -1 when nothing matches.
            int i = -1;
            foreach (var item in source)
            {
                i++;
                if (ObjectUtils.NullSafeEquals(item, target))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 类型转换
        /// </summary>
        public static IList ToList(IEnumerable source)
        {
            if (source == null)
            {
                return null;
            }
            var list = new ArrayList();
            foreach (var item in source)
            {
                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// 类型转换 存储到List
        /// </summary>
        public static IList<T> ToList<T>(IEnumerable<T> source)
        {
            var list = new List<T>();
            foreach (var item in source)
            {
                list.Add(item);
            }

            return list;
        }
    }
}
