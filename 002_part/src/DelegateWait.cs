/*
 * Runs callbacks after a delay. AddYieldDelegate queues a DelegateAttribute, and each Update
 * counts its time down. A callback fires and is removed on the first Update that finds its time at
 * or below zero, so a delay of 0 fires on the next Update.
 */
using System.Collections.Generic;
using UnityEngine;
public delegate void DelegateAttributeCallBack();
public class YieldDelegateCtrl : MonoBehaviour 
{
  public List<DelegateAttribute> containerYield = new List<DelegateAttribute>();
  // Update is called once per frame
  public virtual void Update () 
  {
    // Walking backwards keeps the remaining indices valid after RemoveAt.
    for (int i = containerYield.Count - 1;i >= 0;i--)
    {
      if (containerYield[i].timeDuration > 0f)
      {
        containerYield[i].timeDuration -= Time.deltaTime;
      }
      else
      {
        containerYield[i].callBack();
        containerYield.RemoveAt(i);
      }
    }
  }
  
  public void AddYieldDelegate(DelegateAttributeCallBack input, float delay)
  {
	DelegateAttribute instance = new DelegateAttribute();
    instance.timeDuration = delay;
    instance.callBack = input;
    containerYield.Add(instance);
  }
}
