/*
 * Runs a step-by-step tutorial overlay. Show rebuilds the step list, resets to step 0, switches
 * GameManager to "Pause" and shows the first step. Each step sets the message, popup position and
 * optional arrow. A step with refered_object moves that UI element under the tutorial so it stays
 * usable above the overlay. It also turns off the full-screen clicker, so only that element's
 * button advances. OnClick closes the current step and advances. After the last step it saves the
 * tutorial as completed, hides the overlay and window, and returns to "Play".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour 
{
    public Text message;
    public RectTransform arrow;
    public RectTransform whale_menu;
    public RectTransform upgrages;
    public RectTransform window;
    public Button clicker;
    public RectTransform popup;

    /// <summary>
    /// Each entry packs the arrow's anchored position in x and y and its Z rotation in z. InitSteps
    /// reads indices 1 to 12, so at least 13 entries are needed.
    /// </summary>
    [Header("pos: x, pos: y, rt: z")]
    public Vector3[] arrow_values;

    /// <summary>
    /// InitSteps reads indices 0 and 1. Steps that set no popup_position use Vector2.zero.
    /// </summary>
    public Vector2[] popup_positions;

    public GameObject[] icons;

    /// <summary>
    /// Each message matches the step at the same index in InitSteps, so both must change together.
    /// </summary>
    string[] messages =
    {
        "Hello! Here is a tutorial how to survive in the blocky world.",
        "Use smooth controls on the left to ride your wolf.",
        "Tap this button to kick",
        "Tap that button to jump.",
        "Tap here to run faster",
        "Watch your health. You can die if you lose it. Eat to recharge.",
        "It is your energy. Relax to refill it.",
        "It is a hunger indicator. Eat or you’ll lose your health.",
        "Drink water not to be thirsty.",
        "Click the avatar to get to the profile.",
        "You can watch the indicators here too.",
        "It is your current mission.",
        "When you are at level 5 you can invite other wolfes to your flock and breed pups.",
        "You can earn money and spend it on upgrades to make your wolf stronger.",
        "Good luck!"
    };

    List<TutorialStep> steps;

    void InitSteps()
    {
        steps = new List<TutorialStep>();

        steps.Add(new TutorialStep()
        {
            message = messages[0],
            show_arrow=false
        });

        steps.Add(new TutorialStep()
        {
            message = messages[1],
            arrow_value = arrow_values[1],
            popup_position=popup_positions[0]
        });

        steps.Add(new TutorialStep()
        {
            message = messages[2],
            arrow_value = arrow_values[2],
            popup_position=popup_positions[0]
        });

        steps.Add(new TutorialStep()
        {
            message = messages[3],
            arrow_value = arrow_values[3],
            popup_position=popup_positions[0]
        });

        steps.Add(new TutorialStep()
        {
            message = messages[4],
            arrow_value = arrow_values[4],
            popup_position=popup_positions[0]
        });

        steps.Add(new TutorialStep()
        {
            message = messages[5],
            arrow_value = arrow_values[5],
            popup_position=popup_positions[0]
        });

        steps.Add(new TutorialStep()
        {
            message = messages[6],
            arrow_value = arrow_values[6],
            popup_position=popup_positions[0]
        });

        steps.Add(new TutorialStep()
        {
            message = messages[7],
            arrow_value = arrow_values[7],
            popup_position=popup_positions[0]
        });

        steps.Add(new TutorialStep()
        {
            message = messages[8],
            arrow_value = arrow_values[8],
            popup_position=popup_positions[0]
        });

        steps.Add(new TutorialStep()
        {
            message = messages[9],
            arrow_value = arrow_values[9],
            refered_object=whale_menu,
            popup_position=popup_positions[1]
        });

        steps.Add(new TutorialStep()
        {
            message = messages[10],
            arrow_value = arrow_values[10]
        });

        steps.Add(new TutorialStep()
        {
            message = messages[11],
            arrow_value = arrow_values[11]
        });

        steps.Add(new TutorialStep()
        {
            message = messages[12],
            arrow_value = arrow_values[12],
            popup_position=popup_positions[1]
        });

        steps.Add(new TutorialStep()
        {
            message = messages[13],
            show_arrow=false,
            popup_position=popup_positions[1]
        });

        steps.Add(new TutorialStep()
        {
            message = messages[14],
            show_arrow=false,
            popup_position=popup_positions[1]
        });
    }

    /// <summary>
    /// Start runs only on the first enable. Showing the tutorial again needs a direct call to Show.
    /// </summary>
    void Start()
    {
        Show();
    }

    public void Show()
    {
        InitSteps();
        step = 0;
        gameObject.SetActive(true);
        GameManager.Instance.ChangeState("Pause");

        ShowStep();
    }

    /// <summary>
    /// ClosePreviousStep must run before step is incremented, because it undoes the step at the
    /// current index.
    /// </summary>
    public void OnClick()
    {
        ClosePreviousStep();

        step++;
        // When the last step is passed, the tutorial is flagged completed and saved to PlayerPrefs
        // before the game returns to "Play".
        if (step==steps.Count)
        {
            StaticData.TutorialCompleted = true;
            StaticData.Save();
            gameObject.SetActive(false);
            window.gameObject.SetActive(false);
            GameManager.Instance.ChangeState("Play");
            GameManager.Instance.SaveTutor();
            return;
        }

        ShowStep();
    }

    int step = 0;

    void Update()
    {
        // Any mouse release anywhere advances the tutorial, but only while clicker is enabled. On
        // steps with refered_object it is disabled, so only that button advances.
        if (Input.GetMouseButtonUp(0) && clicker.enabled)
        {
            OnClick();
        }
    }

    void ShowStep()
    {
        // Step indices run from 0 to steps.Count − 1.
        var current_step = steps[step];
        message.text = current_step.message;

        popup.anchoredPosition = current_step.popup_position;

        arrow.gameObject.SetActive(current_step.show_arrow);
        if (current_step.show_arrow)
        {
            arrow.anchoredPosition = current_step.ArrowPosition;
            // eulerAngles sets world rotation, so only the Z angle from arrow_value is applied.
            arrow.eulerAngles = current_step.ArrowRotation;
        }

        if (current_step.icons_parent != null)
        {
            current_step.icons_parent.SetActive(true);
        }

        if (current_step.refered_object != null)
        {
            previous_parent = current_step.refered_object.parent;
            previous_sibling_index = current_step.refered_object.GetSiblingIndex();
            // SetParent places the element as the last child, so it draws above the overlay. Its
            // former parent and index are saved first so ClosePreviousStep can restore them.
            current_step.refered_object.SetParent(transform);

            // The referred object needs a Button component, or this line throws.
            Button btn = current_step.refered_object.GetComponent<Button>();
            btn.onClick.AddListener(OnClick);

            clicker.enabled = false;
        }
    }

    /// <summary>
    /// Reverses what ShowStep did for the same step: hides its icons, returns the referred element
    /// to its saved parent and index, removes the OnClick listener so it is not added twice, and
    /// re-enables the clicker.
    /// </summary>
    void ClosePreviousStep()
    {
        var current_step = steps[step];

        if (current_step.icons_parent != null)
        {
            current_step.icons_parent.SetActive(false);
        }

        if (current_step.refered_object != null)
        {
            current_step.refered_object.SetParent(previous_parent);
            current_step.refered_object.SetSiblingIndex(previous_sibling_index);

            Button btn = current_step.refered_object.GetComponent<Button>();
            btn.onClick.RemoveListener(OnClick);

            clicker.enabled = true;
        }
    }

    private class TutorialStep
    {
        public string message=string.Empty;
        public Vector3 arrow_value;
        public bool show_arrow = true;
        public RectTransform refered_object;
        public GameObject icons_parent;
        public Vector2 popup_position;

        public Vector2 ArrowPosition
        {
            get { return new Vector2(arrow_value.x,arrow_value.y); }
        }

        public Vector3 ArrowRotation
        {
            get { return new Vector3(0, 0, arrow_value.z); }
        }
    }

    /// <summary>
    /// A single saved parent and index are enough, because each step is closed before the next is
    /// shown.
    /// </summary>
    int previous_sibling_index;
    Transform previous_parent;
}
