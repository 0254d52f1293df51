/*
 * Serves as a property-change notification base for bindable objects, with handler subscription
 * done lock-free. Setters call SetProperty, which compares values and raises PropertyChanged under
 * the caller's member name only when the value differs. OnPropertyChanged lets handler exceptions
 * propagate, while RaisePropertyChanged swallows them. A Control can be stored through
 * SetBindTargetOwner.
 */
#region Using directives

using System ;
using System . Collections . Generic ;
using System . ComponentModel ;
using System . Diagnostics ;
using System . Threading ;
using System . Windows . Forms ;
using System . Runtime . CompilerServices ;

#endregion

namespace SELDABEX
{

public class BindingBase : INotifyPropertyChanged
  {
    /// <summary>
    /// Stays null until SetBindTargetOwner assigns it.
    /// </summary>
    private Control bindTargetOwner = null ;
    [ DebuggerBrowsable ( DebuggerBrowsableState . Never ) ]
    private PropertyChangedEventHandler propertyChanged ;
    public event PropertyChangedEventHandler PropertyChanged
    {
      // CompareExchange installs the combined delegate only if the field still holds the snapshot;
      // if another thread changed it meanwhile, the loop retries with the newer value, so no
      // concurrent subscription is lost.
      add
        {
          PropertyChangedEventHandler previous ;
          PropertyChangedEventHandler current =
            this . propertyChanged ;
          do
            {
              previous = current ;
              PropertyChangedEventHandler combined =
                ( PropertyChangedEventHandler ) Delegate .
                    Combine ( previous , value ) ;
              current = Interlocked . CompareExchange < PropertyChangedEventHandler >
                      ( ref this . propertyChanged , combined , previous ) ;
            } while ( ( object ) current != ( object ) previous ) ;
        }
      // Same retry loop; removing a handler that is not subscribed leaves the list unchanged, and
      // removing the last handler leaves null.
      remove
        {
          PropertyChangedEventHandler previous ;
          PropertyChangedEventHandler current =
            this . propertyChanged ;
          do
            {
              previous = current ;
              PropertyChangedEventHandler reduced =
                ( PropertyChangedEventHandler ) Delegate .
                    Remove ( previous , value ) ;
              current = Interlocked . CompareExchange < PropertyChangedEventHandler >
                      ( ref this . propertyChanged , reduced , previous ) ;
            } while ( ( object ) current != ( object ) previous ) ;
        }
    }

    protected virtual void OnPropertyChanged ( string propertyName )
    {
      if ( this . propertyChanged != null )
        {
          this . propertyChanged ( this , new PropertyChangedEventArgs ( propertyName ) ) ;
        }
    }

    /// <summary>
    /// Example: field 5 with newValue 5 returns false and raises nothing; newValue 7 sets field to
    /// 7, raises for the caller's name and returns true. Omitting newValue sets default(T).
    /// </summary>
    protected bool SetProperty < T >(
        ref T field , T newValue = default ( T ) , [ CallerMemberName ] string propertyName = null )
    {
      if ( EqualityComparer < T > . Default . Equals ( field , newValue ) )
        {
          return false ;
        }
      else
        {
          field        = newValue ;
          this . RaisePropertyChanged ( propertyName ) ;
          return true ;
        }
    }

    protected virtual void RaisePropertyChanged ( [ CallerMemberName ] string propertyName = null )
    {
      // Any handler exception is swallowed here, and handlers after the throwing one in the
      // invocation list do not run.
      try
        {
          // A local copy keeps the null check and the call on the same delegate even if another
          // thread unsubscribes in between.
          PropertyChangedEventHandler handler = this . propertyChanged ;
          if ( handler != null )
            {
              handler ( this , new PropertyChangedEventArgs ( propertyName ) ) ;
            }
        }
      catch ( Exception )
        {
        }
    }

    public void SetBindTargetOwner ( Control T ) { this . bindTargetOwner = T ; }
  }

}
