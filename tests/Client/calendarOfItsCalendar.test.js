/* An event that gives no calendar title or colour is drawn with those of the calendar its CalendarID names (issue 55: the
   portal's extended care Sign Up calendar drew signed-up dates exactly like available ones). */
const test = require('node:test');
const assert = require('node:assert');
const { load } = require('./harness');

const settle = () => new Promise(r => setTimeout(r, 250));

test('each calendar event reads and is coloured as its calendar', async () => {
    const cal = { DataFields: {}, States: { C: { Command: 'CALENDARS', LayoutCommand: 'CAL' }, P: { Command: 'POPULATE', LayoutCommand: 'CAL' } },
        Layouts: { CAL: { LayoutCommand: 'CAL', Items: [{ Type: 'container', ContainerType: 'calendar', CalendarStateCommand: 'CALENDARS' }] } } };
    const c = load(f => f.view ? cal : { List: {
        CALENDARS: [{ CalendarID: 'Signed Up|p~s', Title: 'Signed Up', Color: '#090' }, { CalendarID: 'Available|p~s', Title: 'Available', Color: '#3939ff' }],
        POPULATE: [{ CalendarID: 'Signed Up|p~s', StartDate: 'new Date(1797584400000)', Title: 'After School', AllDay: true },
            { CalendarID: 'Available|p~s', StartDate: 'new Date(1797670800000)', Title: 'After School', AllDay: true }] }[JSON.parse(f.action).Command] });
    const el = c.$('<div></div>').appendTo(c.window.document.body);
    await c.$tw.launch(el, 'Cal', 'POPULATE', {}); await settle();
    const days = [...el.find('.tw-calendar-days li').map((i, li) => c.$(li).text() + ' ' + li.style.color).get()];
    assert.deepStrictEqual(days, ['After School (Signed Up) rgb(0, 153, 0)', 'After School (Available) rgb(57, 57, 255)']);
});
