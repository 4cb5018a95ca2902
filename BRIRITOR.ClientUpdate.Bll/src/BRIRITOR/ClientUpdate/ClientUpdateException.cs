/*
 * Defines the update exception type as a CommException subclass, forwarding each constructor's
 * message, inner exception and ExceptionTypes value to the base class.
 */
using System;
using BRIRITOR.NetLibrary;

namespace BRIRITOR.ClientUpdate
{
  public class ClientUpdateException:CommException
  {
    public ClientUpdateException(string message, ExceptionTypes type) : base(message, type) { }
    public ClientUpdateException(ExceptionTypes type, string argument) : base(type, argument) { }
    /// <summary>
    /// Without a type argument, the default value of ExceptionTypes is passed on.
    /// </summary>
    public ClientUpdateException(string message) : base(message, default(ExceptionTypes)) { }
    public ClientUpdateException(string message, Exception ex) : base(message, ex, default(ExceptionTypes)) { }

    /// <summary>
    /// The base constructor gets only the inner exception and type; msg is applied afterwards
    /// through UpdateMessage.
    /// </summary>
    public ClientUpdateException(string msg, Exception ex, ExceptionTypes type):base(ex,type){
	this.UpdateMessage(msg);
    }
  }
}
