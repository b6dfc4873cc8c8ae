/*
 * Keeps a one-to-one link between opcode strings and message types in two dictionaries, so lookups
 * work in both directions.
 */
using System;
using System.Collections.Generic;
using LitJson;
using Zalrevik;
using strange.extensions.dispatcher.eventdispatcher.impl;
using UnityEngine;

public class MessageMapping
{
    private IDictionary<string, Type> _opCodeKeyMap = new Dictionary<string, Type>();

    private IDictionary<Type, string> _classKeyMap = new Dictionary<Type, string>();

    /// <summary>
    /// Null arguments are ignored, and a pair whose opcode or type is already mapped is rejected.
    /// For example, after ("a", T1), adding ("b", T1) warns and leaves "b" unmapped, which keeps
    /// both dictionaries holding the same pairs.
    /// </summary>
    public void AddMapping(string opCode, Type messageType)
    {
        if (opCode == null || messageType == null)
        {
            return;
        }
        if (_opCodeKeyMap.ContainsKey(opCode))
        {
            Debug.LogWarningFormat("[MessageMapping] AddMapping opCode exists: {0}", opCode);
            return;
        }
        if (_classKeyMap.ContainsKey(messageType))
        {
            Debug.LogWarningFormat("[MessageMapping] AddMapping messageType exists: {0}", messageType);
            return;
        }

        _opCodeKeyMap.Add(opCode, messageType);
        _classKeyMap.Add(messageType, opCode);
    }

    /// <summary>
    /// 返回action，如果不存在则返回null
    /// </summary>
    public string GetMessageOpCode(Type messageClass)
    {
        if (_classKeyMap.ContainsKey(messageClass))
        {
            return _classKeyMap[messageClass];
        }
        return null;
    }

    /// <summary>
    /// Returns null for an unknown opcode, which leaves the payload as raw JsonData.
    /// </summary>
    public Type GetMessageClass(string opCode)
    {
        if (_opCodeKeyMap.ContainsKey(opCode))
        {
            return _opCodeKeyMap[opCode];
        }
        return null;
    }

    public void dump()
    {
    }
}
