/*
 * Drives JobsGenerator through whole jobs: it hands out timed side jobs from its spawn points,
 * waypoints and enemy and car prefabs and shows their message. It keeps a rating, stored under
 * "SuperManRating", that Complete raises, a timeout lowers and PromoLook halves when negative.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobsTests : SceneTest
{
    /// <summary>
    /// The spawn children sit at x 0 and 10 and the waypoints at z 0 and 10, each listing the
    /// other, so the tests can tell by coordinates which point or waypoint a job used.
    /// </summary>
    static JobsGenerator Jobs()
    {
        GameObject gameObject = new GameObject("Jobs");
        for (int i = 0; i < 2; i++)
        {
            GameObject point = new GameObject("Spawn");
            point.transform.SetParent(gameObject.transform);
            point.transform.position = new Vector3(10 * i, 0, 0);
        }
        CarWayPoint from = new GameObject("Way", typeof(CarWayPoint)).GetComponent<CarWayPoint>();
        CarWayPoint to = new GameObject("Way", typeof(CarWayPoint)).GetComponent<CarWayPoint>();
        to.transform.position = new Vector3(0, 0, 10);
        from.list_otm.Add(to);
        to.list_otm.Add(from);
        return Host.Add<JobsGenerator>(gameObject, "messageDestrEnems", UI<Text>().transform, "messageRatingProblem", UI<Image>().transform,
            "progress", UI<Image>(), "ratingText", UI<Text>(), "imageRat", UI<Image>(), "goodRat", new Sprite(), "badRat", new Sprite(),
            "prefs", new[] { Host.Asset("Enemies", typeof(CharLife)).transform, Host.Asset("Car", typeof(Rigidbody)).transform });
    }

    static T UI<T>() where T : Component => new GameObject(typeof(T).Name, typeof(T)).GetComponent<T>();

    [Fact]
    public void SideJobsSpawnAndCompletingOneRaisesTheRating()
    {
        JobsGenerator jobs = Jobs();
        // Seeding makes the 20 random job choices repeatable, so the check that the second spawn
        // point and the second waypoint were each picked at least once is stable.
        Random.InitState(1);
        bool lastPointUsed = false, lastWayUsed = false;
        for (int i = 1; i <= 20; i++)
        {
            Host.Step(2, 51);
            Rigidbody car = Object.FindObjectOfType<Rigidbody>();
            CharLife enemies = Object.FindObjectOfType<CharLife>();
            string message = jobs.messageDestrEnems.GetComponent<Text>().text;
            if (car)
            {
                Assert.Equal("Stop The Car!", message);
                // A car starting at z 0 must head for the waypoint at z 10 with velocity (0, 0,
                // 10), and one starting at z 10 heads back with (0, 0, -10).
                Near(new Vector3(0, 0, car.transform.position.z == 0 ? 10 : -10), car.velocity);
                lastWayUsed |= car.transform.position.z == 10;
                Object.Destroy(car.gameObject);
            }
            else
            {
                Assert.Equal("Destroy Enemie", message);
                lastPointUsed |= enemies.transform.position.x == 10;
                Object.Destroy(enemies.gameObject);
            }
            Assert.True(jobs.messageDestrEnems.gameObject.activeSelf);
            // Each Complete adds one point, so after round i the label reads i and the saved
            // rating ends at 20.
            jobs.Complete();
            Assert.Equal(i.ToString(), jobs.ratingText.text);
        }
        Assert.True(lastPointUsed && lastWayUsed);
        Assert.Equal(20, PlayerPrefs.GetInt("SuperManRating"));
    }

    [Fact]
    public void JobThatRunsOutOfTimeIsRemovedAndTheRatingShowsBadBelowZero()
    {
        JobsGenerator jobs = Jobs();
        Host.Step();
        Assert.Equal("0", jobs.ratingText.text);
        Assert.Same(jobs.goodRat, jobs.imageRat.sprite);
        Assert.Equal(new Color(0, 1, 0, 1), jobs.ratingText.color);
        // The bar drains as job time passes, to 0.75 after this step. The further 151 run the job
        // out: its car or enemies are removed, the message is hidden and the rating drops to -1,
        // which swaps in the bad sprite and red text.
        Host.Step(1, 50);
        Assert.Equal(0.75f, jobs.progress.fillAmount, 3);
        Host.Step(1, 151);
        Assert.Null(Object.FindObjectOfType<Rigidbody>());
        Assert.Null(Object.FindObjectOfType<CharLife>());
        Assert.False(jobs.messageDestrEnems.gameObject.activeSelf);
        Assert.Equal("-1", jobs.ratingText.text);
        Assert.Same(jobs.badRat, jobs.imageRat.sprite);
        Assert.Equal(new Color(1, 0, 0, 1), jobs.ratingText.color);
        Assert.Equal(-1, PlayerPrefs.GetInt("SuperManRating"));
    }

    [Fact]
    public void PromoLookHalvesOnlyANegativeRatingClosesTheMessageAndRunsTime()
    {
        PlayerPrefs.SetInt("SuperManRating", -5);
        new GameObject("Ads", typeof(AdsManager));
        JobsGenerator jobs = Jobs();
        Time.timeScale = 0;
        // PromoLook halves -5 by integer division toward zero to -2, closes the rating message and
        // puts time scale back to 1.
        jobs.PromoLook();
        Assert.Equal("-2", jobs.ratingText.text);
        Assert.Equal(-2, PlayerPrefs.GetInt("SuperManRating"));
        Assert.False(jobs.messageRatingProblem.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // Three completions lift -2 to 1, and PromoLook leaves a positive rating as it is.
        jobs.Complete();
        jobs.Complete();
        jobs.Complete();
        jobs.PromoLook();
        Assert.Equal("1", jobs.ratingText.text);
    }

    [Fact]
    public void ClearPlayerPrefsWipesTheSaveAndLoadsSceneZero()
    {
        bool loaded = false;
        // Registers a callback for scene 0 so the test can see that ClearPlayerPrefs loads it once
        // the saved key is gone.
        Host.Scene(0, () => loaded = true);
        PlayerPrefs.SetInt("111hasNextPerson", 1);
        Jobs().ClearPlayerPrefs();
        Assert.False(PlayerPrefs.HasKey("111hasNextPerson"));
        Assert.True(loaded);
        Assert.Null(Object.FindObjectOfType<JobsGenerator>());
    }
}
