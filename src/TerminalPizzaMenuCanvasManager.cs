/*
 * Shows or hides the pizza-ordering terminal canvas. Enabling activates the canvas and then fills
 * its six dish labels and its logout label with translated text.
 */
using UnityEngine;
using UnityEngine.UI;
using AC;

public class TerminalPizzaMenuCanvasManager : MonoBehaviour
{

    public GameObject PizzaMenuCanvas;


    public void EnablePizzaMenu() {
        PizzaMenuCanvas.SetActive(true);
        TranslateLabels();
    }

    public void DisablePizzaMenu() {
        PizzaMenuCanvas.SetActive(false);
    }

    /// <summary>
    /// Each label and dialogue-line name must match a scene object exactly; a mismatch only logs a
    /// message or leaves that label empty.
    /// </summary>
    public void TranslateLabels() {
        TranslationTools.TranslateLabel("PizzaSaltySalmonLabel", "PizzaMenuPizzaSaltySalmonDialogueLine");
        TranslationTools.TranslateLabel("PizzaCaptainLabel", "PizzaMenuPizzaCaptainDialgoueLine");
        TranslationTools.TranslateLabel("PizzaPickyGourmetLabel", "PizzaMenuPizzaPickyGourmetDialogueLine");
        TranslationTools.TranslateLabel("PizzaSolidSalamiLabel", "PizzaMenuSolidSalamiDialogueLine");
        TranslationTools.TranslateLabel("PizzaMadDogLabel", "PizzaMenuMadDogDialogueLine");
        TranslationTools.TranslateLabel("PizzaTropicalHeatLabel", "PizzaMenuTropicalHeatDialogueLine");
        TranslationTools.TranslateLabel("PizzaLogoutLabel", "PizzaMenuLogoutDialogueLine");
    }
}
