// StrangeIoC stand-in: commands and the command binder (a signal type or an event key bound to commands).
using System;
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;

namespace strange.extensions.command.impl
{
    public class Command
    {
        internal bool retained;
        internal Action next;

        public InjectionBinder injectionBinder { get; set; }

        public CommandBinder commandBinder { get; set; }

        /// <summary>
        /// StrangeIoC's base Execute throws a CommandException that asks for an override, but here
        /// it does nothing, so a command that does not override it runs silently.
        /// </summary>
        public virtual void Execute()
        {
        }

        /// <summary>Keeps a sequence waiting after Execute until Release.</summary>
        public void Retain()
        {
            retained = true;
        }

        public void Release()
        {
            if (!retained)
            {
                return;
            }
            retained = false;
            Action go = next;
            next = null;
            if (go != null)
            {
                go();
            }
        }
    }

    public class CommandBinding
    {
        internal readonly List<Type> commands = new List<Type>();
        internal bool once;
        internal bool sequence;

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

        /// <summary>Each command starts when the one before has finished (returned, or been released if retained).</summary>
        public CommandBinding InSequence()
        {
            sequence = true;
            return this;
        }
    }

    public class CommandBinder
    {
        private readonly InjectionBinder injectionBinder;
        private readonly IEventDispatcher dispatcher;
        private readonly Dictionary<object, CommandBinding> bindings = new Dictionary<object, CommandBinding>();

        public CommandBinder(InjectionBinder injectionBinder, IEventDispatcher dispatcher)
        {
            this.injectionBinder = injectionBinder;
            this.dispatcher = dispatcher;
        }

        public CommandBinding Bind<T>()
        {
            return Bind(typeof(T));
        }

        /// <summary>A signal type is bound as a singleton (unless bound already) whose dispatch runs the commands with
        /// its values; any other key is an event of the context dispatcher, whose data the commands get.</summary>
        public CommandBinding Bind(object key)
        {
            CommandBinding binding;
            if (bindings.TryGetValue(key, out binding))
            {
                return binding;
            }
            bindings[key] = binding = new CommandBinding();
            Type signalType = key as Type;
            if (signalType != null && typeof(BaseSignal).IsAssignableFrom(signalType))
            {
                if (injectionBinder.GetBinding(signalType, null) == null)
                {
                    injectionBinder.Bind(signalType).ToSingleton();
                }
                BaseSignal signal = (BaseSignal)injectionBinder.GetInstance(signalType);
                Action<object[]> run = null;
                run = values =>
                {
                    if (binding.once)
                    {
                        signal.commands -= run;
                        bindings.Remove(key);
                    }
                    Run(binding, 0, signal.ValueTypes, values);
                };
                signal.commands += run;
            }
            else
            {
                Action<IEvent> run = null;
                run = evt =>
                {
                    if (binding.once)
                    {
                        dispatcher.RemoveListener(key, run);
                        bindings.Remove(key);
                    }
                    Run(binding, 0, evt.data == null ? null : new[] { evt.data.GetType() }, new[] { evt.data });
                };
                dispatcher.AddListener(key, run);
            }
            return binding;
        }

        private void Run(CommandBinding binding, int from, Type[] types, object[] values)
        {
            for (int i = from; i < binding.commands.Count; i++)
            {
                Command command = (Command)Activator.CreateInstance(binding.commands[i]);
                command.injectionBinder = injectionBinder;
                command.commandBinder = this;
                injectionBinder.Inject(command, types, values);
                command.Execute();
                if (!binding.sequence)
                {
                    continue;
                }
                if (command.retained)
                {
                    int next = i + 1;
                    command.next = () => Run(binding, next, types, values);
                    return;
                }
            }
        }
    }
}
