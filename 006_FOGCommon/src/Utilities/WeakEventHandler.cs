/*
 * Subscribes a listener to an event without letting the event source keep the listener alive. The
 * source holds a handler delegate, that delegate holds the WeakEventHandler, and the
 * WeakEventHandler holds the listener only through a WeakReference. On each raised event the
 * reference is read: a live listener receives the event through the static forwarder, and a
 * collected one triggers Deregister, which unsubscribes with the deregister delegate captured at
 * registration. The generic static class repeats this for EventHandler<TEventArgs> and fills the
 * same internal fields, which is why those fields are internal.
 */
using System;

namespace FOG.Common.Utilities
{
  /// <summary>
  /// Helper class that provides methods for registering with
  /// events weakly. WeakEventHandler instances contain references
  /// to a listening instance and must be kept alive by the user.
  /// No references to the listening instance should be held outside the
  /// WeakEventHandler, as that would defeat the purpose of this class -
  /// weak event handling!
  /// Additionally, please be aware that the execution order cannot be
  /// influenced when using this class with respect to other registered events.
  /// </summary>
  public sealed class WeakEventHandler
  {
    //weak reference to the listening object
    //this is the WeakReference that both the
    //forwarding code and the deregistration code
    //have a closure over
    internal readonly WeakReference m_listeningReference;

    //storing the delegate which holds a closure over a
    //reference to the event source (instance)
    //m_deregisterCode is the only member which is a reference to
    //the sender
    internal Action m_deregisterCode;

    /// <summary>
    /// Registers the given parameters for weak-reference event handling.
    /// </summary>
    /// <param name="senderObject">The event source, i.e. the sender of the event notifications</param>
    /// <param name="registerEvent">Delegate register function (usually a lambda expression). E.g.: (source, handler) => source.AnEvent += handler</param>
    /// <param name="deregisterEvent">Delegate deregister function (usually a lambda expression). E.g.: (source, handler) => source.AnEvent -= handler</param>
    /// <param name="listeningObject">Event listener, needs to provide the event receiving method</param>
    /// <param name="forwarderAction">The forwarding method that accepts the sender, the event args and the listener.
    /// E.g.:
    /// public void Event_ReceivingMethod(AnEventListener listener, object sender, EventArgs args)
    /// {
    ///   listener.Event_ReceivingMethod(sender, args);
    /// }
    /// -> in this example, forwarderAction is Event_ReceivingMethod. It is necessary (at least in the current
    /// implementation) because the returned WeakEventHandler holds only a weak reference to the listening object.
    /// </param>
    public static WeakEventHandler Register<TEventSource, TEventListener>(
      TEventSource senderObject,
      Action<TEventSource, EventHandler> registerEvent,
      Action<TEventSource, EventHandler> deregisterEvent,
      TEventListener listeningObject,
      Action<TEventListener, object, EventArgs> forwarderAction)
      where TEventSource : class
      where TEventListener : class
    {
      // Both objects are required: the source is captured for unsubscribing and the listener
      // becomes the weak target.
      if(senderObject == null)
      {
        throw new ArgumentNullException("senderObject");
      }

      if(listeningObject == null)
      {
        throw new ArgumentNullException("listeningObject");
      }

      // All three delegates must point to static methods, since a delegate bound to an instance
      // would keep that instance reachable from the source and defeat the weak reference.
      VerifyDelegate(registerEvent, "registerEvent");
      VerifyDelegate(deregisterEvent, "deregisterEvent");
      VerifyDelegate(forwarderAction, "forwarderAction");

      WeakEventHandler listener = new WeakEventHandler(listeningObject);

      //we return an reference to the weak event handler instance
      //as this allows users to deregister from events independendtly
      //this is particularly important if the event source never triggers
      //this weak event.

      //hold a strong reference to the EventHandler as otherwise no-one
      //else will do so and the eventhandler will be unreferenced :)
      EventHandler weh = listener.MakeDeregisterCodeAndWeakEventHandler(
          //source design not friendly to using a WeakReference here,
          //it makes the forwarding of the events more difficult
          //also - run-time performance is not so critical here
          senderObject,
          deregisterEvent,
          forwarderAction
        );

      // Subscribing happens only after the deregister delegate exists, so the handler can
      // unsubscribe itself from its very first invocation.
      registerEvent(senderObject, weh);

      // Returned so the caller can unsubscribe explicitly; the source's handler also reaches this
      // instance, so it stays alive while subscribed.
      return listener;
    }

    /// <summary>
    /// Verifies that the given delegate does not capture any variables
    /// </summary>
    internal static void VerifyDelegate(Delegate d, string parameterName)
    {
      if(d == null)
      {
        throw new ArgumentNullException(parameterName);
      }

      // MethodInfo.IsStatic is false for a delegate bound to an instance method, and such a
      // delegate is rejected with ArgumentException.
      if(!d.Method.IsStatic)
      {
        throw new ArgumentException("Delegates used for WeakEventHandler must not capture any variables (must point to static methods)",
                                    parameterName);
      }
    }

    /// <summary>
    /// Only the weak reference is set here; m_deregisterCode stays null until a handler is built,
    /// so Deregister before then does nothing.
    /// </summary>
    internal WeakEventHandler(object listeningObject)
    {
      //initialize the weak reference (weak, at the end)
      m_listeningReference = new WeakReference(listeningObject);
    }

    /// <summary>
    /// Creates m_deregisterCode and returns the "weakly wrapped" handler.
    /// </summary>
    private EventHandler MakeDeregisterCodeAndWeakEventHandler<TEventSource, TEventListener>(
      TEventSource senderObject,
      Action<TEventSource, EventHandler> deregisterEvent,
      Action<TEventListener, object, EventArgs> forwarderAction)
      where TEventSource : class
      where TEventListener : class
    {
      //creates the weak event handler which forwards the events to the listening
      //object
      EventHandler weh = (sender, args) =>
                         {
                           //holding a strong reference to the listening object
                           TEventListener listener = (TEventListener)m_listeningReference.Target;
                           // The Target is copied into a local first, so a live listener cannot be
                           // collected between the null check and the forward call.
                           if(listener != null)
                           {
                             forwarderAction(listener, sender, args);
                           }
                           else
                           {
                             // Example: once the listener is collected, the next raised event
                             // finds Target null and unsubscribes, so later raises no longer reach
                             // this handler.
                             Deregister();
                           }
                         };

      //we have a closure over "senderObject" in here...
      m_deregisterCode = () => deregisterEvent(senderObject, weh);


      // The caller's register delegate adds this same delegate to the event, and m_deregisterCode
      // captured this same instance, so removal matches what was added.
      return weh;
    }


    /// <summary>
    /// Deregisters from the event
    /// </summary>
    public void Deregister()
    {
      if(m_deregisterCode != null)
      {
        // The delegate is cleared after it runs, so a second Deregister from the caller or from
        // another event does nothing; clearing it also drops this instance's last reference to the
        // source.
        m_deregisterCode();

        m_deregisterCode = null;
      }
    }
  }

  /// <summary>
  /// Helper class that provides methods for registering with
  /// events weakly. WeakEventHandler instances contain references
  /// to a listening instance and must be kept alive by the user.
  /// No references to the listening instance should be held outside the
  /// WeakEventHandler, as that would defeat the purpose of this class -
  /// weak event handling!
  /// Additionally, please be aware that the execution order cannot be
  /// influenced when using this class with respect to other registered events.
  /// </summary>
  public static class WeakEventHandler<TEventArgs> where TEventArgs : EventArgs
  {
    /// <summary>
    /// Generic counterpart of WeakEventHandler.Register for EventHandler&lt;TEventArgs&gt; events;
    /// it runs the same checks and returns a plain WeakEventHandler whose Deregister unsubscribes
    /// the typed handler.
    /// </summary>
    public static WeakEventHandler Register<TEventSource, TEventListener>(
      TEventSource senderObject,
      Action<TEventSource, EventHandler<TEventArgs>> registerEvent,
      Action<TEventSource, EventHandler<TEventArgs>> deregisterEvent,
      TEventListener listeningObject,
      Action<TEventListener, object, TEventArgs> forwarderAction)
      where TEventSource : class
      where TEventListener : class
    {
      if (senderObject == null)
      {
        throw new ArgumentNullException("senderObject");
      }

      if (listeningObject == null)
      {
        throw new ArgumentNullException("listeningObject");
      }

      WeakEventHandler.VerifyDelegate(registerEvent, "registerEvent");
      WeakEventHandler.VerifyDelegate(deregisterEvent, "deregisterEvent");
      WeakEventHandler.VerifyDelegate(forwarderAction, "forwarderAction");

      WeakEventHandler listener = new WeakEventHandler(listeningObject);

      // The WeakEventHandler is passed in because this static class has no instance to close over;
      // the helper writes its deregister delegate into that instance.
      EventHandler<TEventArgs> weh = WeakEventHandler<TEventArgs>.MakeDeregisterCodeAndWeakEventHandler(
          listener,
          senderObject,
          deregisterEvent,
          forwarderAction
        );

      registerEvent(senderObject, weh);

      return listener;
    }

    private static EventHandler<TEventArgs> MakeDeregisterCodeAndWeakEventHandler<TEventSource, TEventListener>(
      WeakEventHandler weh,
      TEventSource senderObject,
      Action<TEventSource, EventHandler<TEventArgs>> deregisterEvent,
      Action<TEventListener, object, TEventArgs> forwarderAction)
      where TEventSource : class
      where TEventListener : class
    {
      EventHandler<TEventArgs> eventHandler = (sender, args) =>
      {
        // Same logic as the non-generic handler: copy the weak target, forward to a live listener,
        // and otherwise unsubscribe through weh.
        TEventListener listener = (TEventListener)weh.m_listeningReference.Target;
        if (listener != null)
        {
          forwarderAction(listener, sender, args);
        }
        else
        {
          weh.Deregister();
        }
      };

      //we have a closure over "senderObject" in here...
      weh.m_deregisterCode = () => deregisterEvent(senderObject, eventHandler);
      return eventHandler;
    }

  }
}
