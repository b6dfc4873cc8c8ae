/*
 * Pairs two MessageMapping tables under shared opcodes. The HTTP services use the Cs table to find
 * the opcode when sending and the Sc table to find the class when decoding responses.
 */
using System;
using strange.extensions.dispatcher.eventdispatcher.impl;
using UnityEngine;

public class TwoWayMessageMapping
{
    private MessageMapping _csMapping = new MessageMapping();
    private MessageMapping _scMapping = new MessageMapping();

    /// <summary>
    /// Each table rejects duplicates on its own, so one half can be added while the other is
    /// skipped with a warning.
    /// </summary>
    public void AddMapping(string opCode, Type csMsgType, Type scMsgType)
    {
        _csMapping.AddMapping(opCode, csMsgType);
        _scMapping.AddMapping(opCode, scMsgType);
    }

    public MessageMapping CsMapping
    {
        get
        {
            return _csMapping;
        }
    }

    public MessageMapping ScMapping
    {
        get
        {
            return _scMapping;
        }
    }
}
