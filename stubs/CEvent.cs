// Stand-in for the event class of the Android plug-in that src/DataEventHandlerFunction.cs names:
// an empty class.
public class CEvent {
}
