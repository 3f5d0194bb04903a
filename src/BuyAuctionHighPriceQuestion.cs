/*
 * First step of a two-step auction purchase: OK closes this question and opens a second
 * QuestionGUI showing strTips. That dialog's BuyFromAuctionQuestion carries the same item number,
 * so the purchase request is sent only after a second OK.
 */
using UnityEngine;

public class BuyAuctionHighPriceQuestion: IGUIEvent 
{
    int iBianHao;
    string strTips;

    public BuyAuctionHighPriceQuestion() 
    {
    }

    public void ProcessOK() 
    {
        Control.guiManager.CloseGUI();
        BuyFromAuctionQuestion buyFromAuctionQuestion = new BuyFromAuctionQuestion();
        buyFromAuctionQuestion.SetData(this.iBianHao);
        QuestionGUI questionGUI = new QuestionGUI(this.strTips, buyFromAuctionQuestion, false, -1, true);
        Control.guiManager.OpenGUI(questionGUI);
    }

    public void ProcessCancel()
    {
        Control.guiManager.CloseGUI();
    }

    public void SetData(int bianhao, string tips)
    {
        iBianHao = bianhao;
        strTips = tips;
    }
}
