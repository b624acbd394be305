using Zenject;

public class ExitGUIControlSignal : Signal<ExitGUIControlSignal> { }
