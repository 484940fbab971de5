/*
 * Queues modal panels by ModalType and shows one at a time. ShowModalMessage registers a panel and
 * shows it at once only if nothing is active or the out-of-credit panel is. CloseModal removes the
 * panel and plays its hide; half a second later it disables the panel unless it was requeued, and
 * shows the next one if any remain and showNextModal is true. Panels implement IModalPannel, so
 * the controller drives them without knowing their type.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Collections;

public interface IModalPannel
{
    void ShowPannel();
    void ClosePannel();
    void DisablePannel();
}


public class ModalaDialogController : Singleton<ModalaDialogController>
{
    public enum ModalType
    {
         None = 0,
         LoginWithFacebookStartMessage = 1,
         ModalAlert = 2,
         ModalLoginWithFacebook = 3,
         WelcomeRewardPannel =4 ,
         RewardsDetails =5,
         ModalRate=6,
         ModalLeadearbaodPlace=7,
         TournamentDetails =8,
         OutOfcreditPannel=9
    }

    ModalType activeMessage;
    /// <summary>
    /// Static, so every controller instance shares one queue; keying by type holds at most one
    /// panel per ModalType.
    /// </summary>
    static Dictionary<ModalType, IModalPannel> messageQue= new Dictionary<ModalType, IModalPannel>();


    public void ShowModalMessage(ModalType modalType, IModalPannel modalPannel)
    {
        try
        {
            // Add throws on an existing key; the catch keeps the first registered panel and
            // carries on to the show logic.
            messageQue.Add(modalType, modalPannel);
        }
        catch (Exception e)
        { }

        if (activeMessage == ModalType.None)
        {
            activeMessage = modalType;
            modalPannel.ShowPannel();
            EventManager.TriggerEvent(EventsInGame.ShowModalAlert);        
        }
        else if (activeMessage == ModalType.OutOfcreditPannel)
        {
            // Shown over the out-of-credit panel without changing activeMessage or raising
            // ShowModalAlert.
            modalPannel.ShowPannel();        
        }
    }

  
    public void CloseModal(ModalType modalType, bool showNextModal =true)
    {
        IModalPannel modalPannel;
        if (messageQue.TryGetValue(modalType, out modalPannel))
        {
            messageQue.Remove(modalType);

            modalPannel.ClosePannel();
            StartCoroutine(DisablePannelAfterHide(modalPannel));
        }
    
        if (messageQue.Count == 0 || showNextModal == false)
        {
            //open the out of credit pannel, bubt dont send the event to close the rething game feather
            if (!showNextModal || Singleton<OutOfCreditPopUp>.Instance.gameObject.activeInHierarchy && modalType != ModalType.OutOfcreditPannel)
            {
            }
            else {
                // Reached only when showNextModal is true and either the out-of-credit popup is
                // inactive or the closing modal is that popup.
                EventManager.TriggerEvent(EventsInGame.HideModalAlert);
            }

            activeMessage = ModalType.None;
        }
        else
        {
            // The half-second delay matches the wait in DisablePannelAfterHide.
            Invoke("ShowNextModal", 0.5f);
        }
    }

    /// <summary>
    /// Switches the closed panel off once its hide animation has played, unless it was asked for
    /// again meanwhile.
    /// </summary>
    IEnumerator DisablePannelAfterHide(IModalPannel modalPannel)
    {
        yield return new WaitForSeconds(0.5f);
        if (!messageQue.ContainsValue(modalPannel))
        {
            modalPannel.DisablePannel();
        }
    }

    void ShowNextModal()
    {
        // Shows only the first key the dictionary enumerates, then stops.
        foreach (ModalType mti in messageQue.Keys)
        {
            IModalPannel modalPannel;
            if (messageQue.TryGetValue(mti, out modalPannel))
            {
                modalPannel.ShowPannel();
            }

            break;
        }
    }
  

    public ModalType GetActiveMessage()
    {
        return activeMessage;
    }
}
