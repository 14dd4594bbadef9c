using System;

/**
 * Delegate used for callbacks without arguments
 * */
public delegate void EventHandlerFunction();
