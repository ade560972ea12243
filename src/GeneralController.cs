/*
 * Fetches the server's general settings and copies each entry into a target chosen by the entry's
 * id: static settings, dialog texts or the scene's market dialog. GeneralGet starts the request
 * and the success callback applies the entries in list order. Ids outside 1 to 8 are ignored. The
 * serialized MarketInduction is used directly for id 1, so it must be assigned before such an
 * entry arrives. The failure callback only logs, so a caller waiting on receivedAction gets no
 * signal after a failed request.
 */
using JALNEDOR;
using System;
using UnityEngine;

public class GeneralController : MonoBehaviour
{
    [SerializeField]
    private MarketInduction marketInduction;

    /// <summary>
    /// Each call builds its own General request object. receivedAction may be null, in which case
    /// completion is silent.
    /// </summary>
    public void GeneralGet(Action receivedAction)
    {
        General general = new General();
        general.GetGeneralList(
            (json) =>
            {
                // serverDateTime must be readable date text, because DateTime.Parse throws
                // otherwise. If it throws, no entry is applied and receivedAction is not called.
                DateTime serverDateTime = DateTime.Parse(json.serverDateTime);
                if (serverDateTime != default(DateTime))
                {
                    Debug.Log("General取得成功: " + serverDateTime.ToString("yyyy/MM/dd HH:mm:ss"));
                }

                // An empty list has nothing to apply, and the caller still gets its completion
                // callback.
                if (json.generalList == null || json.generalList.Count == 0)
                {
                    if (receivedAction != null)
                    {
                        receivedAction();
                    }
                    return;
                }

                // Entries are applied one after another, so when two entries share an id the later
                // one's values overwrite the earlier ones.
                for (int i = 0; i < json.generalList.Count; i++)
                {
                    GeneralDto dto = json.generalList[i];

                    // Each dto is a generic record of string1-5 and int1-5 slots, and the meaning
                    // of each slot depends on the id. For example, id 6 copies int1, int2 and int3
                    // into three ServerSave fields and ignores every string slot.
                    switch (dto.id)
                    {
                        case 1:
                            // MarketInduction stores these values and runs its dialog check at
                            // once, so the update prompt can open during this loop.
                            marketInduction.DataSet(dto.string1, dto.string2, dto.string3, dto.int1, dto.int2);
                            break;
                        case 2:
                            ServerSave.RateDialogUse = dto.int1;
                            ServerSave.RateDialogShowCount = dto.int2;
                            RateDialog.TitleStringJP = dto.string1;
                            RateDialog.MessageStringJP = dto.string2;
                            RateDialog.RateButtonStringJP = dto.string3;
                            RateDialog.TitleStringUS = dto.string4;
                            RateDialog.MessageStringUS = dto.string5;
                            break;
                        case 3:
                            ReviewManager.secondRateMeesageString = dto.string1;
                            ReviewManager.secondRateButtonYString = dto.string2;
                            ReviewManager.secondRateButtonNoString = dto.string3;
                            ReviewManager.secondRateMeesageStringEN = dto.string4;
                            ReviewManager.secondRateButtonYStringEN = dto.string5;
                            break;
                        case 4:
                            ServerSave.TitleRateDialogUse = dto.int1;
                            ServerSave.TitleRateDialogShowCount = dto.int2;
                            RateDialog.TitleTitleStringJP = dto.string1;
                            RateDialog.TitleMessageStringJP = dto.string2;
                            RateDialog.TitleRateButtonStringJP = dto.string3;

                            RateDialog.TitleTitleStringUS = dto.string4;
                            RateDialog.TitleMessageStringUS = dto.string5;
                            break;
                        case 5:
                            // The slot order differs from the other cases: string2 holds the URL
                            // list and string3 the English title list. ExitDialog later splits
                            // these.
                            ServerSave.ServerUrlButtonUse2 = dto.int1;
                            ServerSave.ServerButtonTitleString2 = dto.string1;
                            ServerSave.ServerButtonTitleStringEN2 = dto.string3;
                            ServerSave.ServerButtonUrlString2 = dto.string2;
                            break;
                        case 6:
                            ServerSave.AdInterstitialPlayCount = dto.int1;
                            ServerSave.ResultBoostParcentReward = dto.int2;
                            ServerSave.ResultBoostTodayLimit = dto.int3;
                            break;
                        case 7:
                            ServerSave.DiamondRingParcentPoint = dto.int1;
                            ServerSave.DiamondRingParcentReward = dto.int2;
                            ServerSave.DiamondRingMinGetDiamont = dto.int3;
                            ServerSave.DiamondRingMaxGetDiamont = dto.int4;
                            ServerSave.DiamondRingVideoInsCount = dto.int5;
                            break;
                        case 8:
                            ServerSave.BoardChangeTime = dto.int1;
                            ServerSave.BoardUseDiamoneMinute = dto.int2;
                            break;
                    }
                }

                // Runs after every entry has been applied; the failure path never calls it.
                if (receivedAction != null)
                {
                    receivedAction();
                }
            },
            () =>
            {
                Debug.LogError("General取得の失敗");
            });
    }
}
