// Replacement for StrangeIoC's commands, written from their callers: a command bound to an event runs, injected, on each
// dispatch of that event on the context's dispatcher; Once() unbinds after the first; a retained command stays alive.
using System;
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.impl;

namespace strange.extensions.command.impl
{
    public abstract class Command
    {
        internal bool retain;

        public abstract void Execute();

        public void Retain() { retain = true; }

        /// <summary>
        /// Release only clears the flag here; StrangeIoC's Release also hands the command back to
        /// its binder, which then ends it and goes on to the next command of a sequence.
        /// </summary>
        public void Release() { retain = false; }
    }

    public abstract class EventCommand : Command
    {
        [Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        public IEvent evt { get; set; }
    }

    public class CommandBinding
    {
        internal readonly List<Type> commands = new List<Type>();
        internal bool once;

        public CommandBinding To<T>() where T : Command
        {
            commands.Add(typeof(T));
            return this;
        }

        public CommandBinding Once()
        {
            once = true;
            return this;
        }
    }

    public class CommandBinder
    {
        readonly Dictionary<object, CommandBinding> _bindings = new Dictionary<object, CommandBinding>();
        readonly List<Command> _retained = new List<Command>();
        readonly InjectionBinder _injectionBinder;

        public CommandBinder(InjectionBinder injectionBinder) { _injectionBinder = injectionBinder; }

        public CommandBinding Bind(object evt)
        {
            var binding = new CommandBinding();
            _bindings[evt] = binding;
            return binding;
        }

        internal void Trigger(IEvent evt)
        {
            if (!_bindings.TryGetValue(evt.type, out var binding)) return;
            if (binding.once) _bindings.Remove(evt.type);
            foreach (var type in binding.commands)
            {
                var command = (Command)Activator.CreateInstance(type, true);
                if (command is EventCommand eventCommand) eventCommand.evt = evt;
                _injectionBinder.Inject(command, null);
                command.Execute();
                _retained.RemoveAll(c => !c.retain);
                if (command.retain) _retained.Add(command);
            }
        }
    }
}
