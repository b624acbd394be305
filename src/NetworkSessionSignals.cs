/*
 * Declares three payload-free Zenject signals, fired by NetworkSessionManager when session-close
 * messages arrive.
 */
using Zenject;

public class SimClosingNetSessionSignal : Signal<SimClosingNetSessionSignal> { }
public class PILeavingNetSessionSignal : Signal<PILeavingNetSessionSignal> { }
public class PIClosedNetSessionSignal : Signal<PIClosedNetSessionSignal> { }
