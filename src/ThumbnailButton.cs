/*
 * One cell of the picture grid: PictureAppControl.ThumbnailListUp gives it a picture and its list
 * index, and a click tells PictureAppControl which big-picture panel to slide to and which entry
 * to show.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ThumbnailButton : MonoBehaviour {

    Pictures picturesOfButton;
    SecretPictures secretPicturesOfButton;

    /// <summary>
    /// 1 for a regular picture and 2 for a secret one, the values SetBigPicture expects.
    /// </summary>
    int isIdleOrSecret;
    Sprite BigPicture;
    System.DateTime PictureDate;
    int intForEvent;
    int pictureIndex;

    public Image ThumbnailImage;


    public void SetThumbnailButton(Pictures other, int num)
    {
        pictureIndex = num;
        picturesOfButton = other;
        isIdleOrSecret = 1;
        ThumbnailImage.sprite = MakeThumbnail(other.BigPicture);
    }

    public void SetSecretThumbnailButton(SecretPictures other, int num)
    {
        pictureIndex = num;
        secretPicturesOfButton = other;
        isIdleOrSecret = 2;
        ThumbnailImage.sprite = MakeThumbnail(other.BigPicture);

    }


    public void ThumbnailButtonClicked()
    {
        if (GameController.me.IsTouchAvailable)
        {

            // Input is switched off directly before the transition starts; only regular pictures
            // move the scroll view to their index, and SetBigPicture fills the fields while the
            // slide runs.
            GameController.me.IsTouchAvailable = false;
            if (isIdleOrSecret == 1)
            {
                PictureAppControl.me.SetScrollRectPos(pictureIndex);
                PictureAppControl.me.ThumbnailToBigPicture();
            }
            else
            {
                PictureAppControl.me.ThumbnailToBigSecretPicture();
            }
            PictureAppControl.me.SetBigPicture(pictureIndex, isIdleOrSecret);
        }
    }

    private Sprite MakeThumbnail(Sprite img)
    {
        return Sprite.Create(img.texture, new Rect(0, ((img.texture).height)/2 - ((img.texture).width)/2, img.texture.width, img.texture.width), new Vector2(0.5f, 0.5f));
    }
}
