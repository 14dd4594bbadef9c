using System;

/**
 * Delegate use d for callbacks that take an event as input  
 * */
public delegate void DataEventHandlerFunction( CEvent e);
